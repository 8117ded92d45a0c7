/*
 * Drives this object's background music from a UI scrollbar: each frame the scrollbar position
 * becomes the AudioSource volume, and a button handler toggles mute.
 */
using UnityEngine;
using UnityEngine.UI;

public class BgmController : MonoBehaviour
{
    AudioSource audioSource;

    // 슬라이더
    public Scrollbar scrollbar;
    public float currentVolume = 0.5f;

    void Awake()
    {
        // AudioSource 가져오기
        audioSource = GetComponent<AudioSource>();

        // 오디오 볼륨
        audioSource.volume = scrollbar.value;

        // 음소거 해제
        audioSource.mute = false;

        // 볼륨값 변수 설정
        scrollbar.value = currentVolume;
    }
    private void Update() {
        
       // Because this runs every frame, the 0.5 set in Awake takes effect from the first Update
       // onward.
       audioSource.volume = scrollbar.value;

    }

    public void OnClick()
    {
        if (audioSource.mute == false)
        {
            audioSource.mute = true;
        }
        else
        {
            audioSource.mute = false;
        }
        
    }
}
