/*
 * Weapon hit detection. When the weapon's trigger touches an animal, tree or rock during an
 * attack, the matching component's hit method is called. A latch lets each attack register only
 * one hit. The latch is reset in Update when the player's Animator "AttackState" returns to 0 or
 * changes to a different attack value.
 */
using UnityEngine;

public class WeaponProcess : MonoBehaviour
{
    Animator playerAnimator;

    public int index = 10;
    AnimalCtrl animalCtrl;
    AnimalCtrl2 animalCtrl2;

    /// <summary>
    /// Set after a hit lands. It blocks further hits until the attack state changes.
    /// </summary>
    bool alreadyAttack;

    /// <summary>
    /// Records the AttackState value of the last hit. A combo that goes from 1 to 2 can therefore
    /// hit once per step.
    /// </summary>
    int lastAttackState;

    int hitCount;

    void Start()
    {
        playerAnimator = GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>();
        alreadyAttack = false;
        lastAttackState = 0;
    }

    void Update()
    {
        AttackProcess();
    }

    void AttackProcess()
    {
        if(playerAnimator.GetInteger("AttackState") == 0) 
        {
            alreadyAttack = false;
        }
        else if(lastAttackState != playerAnimator.GetInteger("AttackState"))
        {
            alreadyAttack = false;
        }
    }

    private void OnTriggerEnter(Collider other) 
    {
        // Colliders without one of these four tags are ignored and do not set the latch.
        if(other.tag != "Animal" && other.tag != "Animal2" && other.tag != "TREE" && other.tag != "ROCK")
        {
            return;
        }
        if(alreadyAttack)
        {
            return;
        }
        if(playerAnimator.GetInteger("AttackState") == 0) 
        {
            return;
        }

        // Counts every hit that passes the checks, across all attacks.
        hitCount++;

        if(other.tag == "Animal")
        { 
            animalCtrl = other.GetComponent<AnimalCtrl>();
            animalCtrl.AnimalHit(1);
        }
        else if(other.tag == "Animal2")
        {
            animalCtrl2 = other.GetComponent<AnimalCtrl2>();
            animalCtrl2.AnimalHit(1);
        }
        else if(other.tag == "TREE")
        {
            other.GetComponent<TreeCtrl>().Hit();
        }
        else if(other.tag == "ROCK")
        {
            other.GetComponent<RockCtrl>().Hit();
        }

        // Only the first valid collider touched during an attack takes damage. Later contacts
        // return early until the latch is reset.
        alreadyAttack = true;
        lastAttackState = playerAnimator.GetInteger("AttackState");
    }
}
