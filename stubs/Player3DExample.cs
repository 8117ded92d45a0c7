// Stand-in for the joystick pack's example movement script. The game only switches it off; the
// host's "move" command does the joystick's part.
using UnityEngine;

public class Player3DExample : MonoBehaviour {
}
