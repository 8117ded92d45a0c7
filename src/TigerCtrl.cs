/*
 * Tiger AI that follows the object tagged "Player" on a NavMesh. A coroutine started in Start
 * loops until isDie is set and re-checks the distance about every 0.2 seconds. Within 2 units it
 * starts an attack through the Animator. Within 15 units it chases. Farther away it stops and
 * idles. The Animator's "AttackState" integer gates new attacks, so an attack has to finish and be
 * reset to 0 before another is chosen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class TigerCtrl : MonoBehaviour
{

    Transform targetTr;
    Transform tr;
    Animator anim;
    NavMeshAgent na;

    float traceDistance;
    float attackDistance;

   
    /// <summary>
    /// Holds the last attack variant sent to the Animator, which is either 1 or 2.
    /// </summary>
    int attackState; 
   

    bool isDie;

    // Start is called before the first frame update
    void Start()
    {
        targetTr = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();

        tr = GetComponent<Transform>();

        anim = GetComponent<Animator>();
        na = GetComponent<NavMeshAgent>();


        traceDistance = 15.0f;

        attackDistance = 2.0f;

        attackState = 1;


        isDie = false;

        StartCoroutine(TigerAction());

    }

    IEnumerator TigerAction()
    {
        while(!isDie)
        {
            // While an attack animation is running, the agent is halted for one frame. The 0.2
            // second wait below still follows.
            if(anim.GetInteger("AttackState") != 0)
            { 
                na.isStopped = true;
                yield return null;
            }

            yield return new WaitForSeconds(0.2f);

            float distance = Vector3.Distance(targetTr.position, tr.position);

            // Attack
            if (distance <= attackDistance && anim.GetInteger("AttackState") == 0)
            {
               

                // Alternates between the two attack variants. Because the start value is 1, the
                // first attack sends 2, then 1, then 2.
                attackState = attackState == 1 ? 2 : 1;
                anim.SetInteger("AttackState", attackState);


            }

            
            // Trace
            else if (distance <= traceDistance)
            {
                na.isStopped = false;
                na.destination = targetTr.position;

                anim.SetBool("IsMoving", true);

                anim.SetFloat("Distance", distance);

                // For example, at distance 3 the speed is 5 and at distance 10 it is 6.
                if(distance <= 4.0f)
                {
                    na.speed = 5.0f;
                }

                else
                {
                    na.speed = 6.0f;
                }
            }
            // Idle
            else
            {
                na.isStopped = true;
                anim.SetBool("IsMoving", false);

                anim.SetFloat("Distance", 0.0f);

            }
        }


    }
}
