/*
 * Puts a guard to sleep when this trigger stays in contact with an object tagged Guard while the
 * root's animator plays the 009_sword1 clip on layer 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class manageContacts : MonoBehaviour
{
    Animator animator;
    List<GameObject> touchedEnnemies;
    GameObject topParent;

    void Start ()
    {
        topParent = transform.root.gameObject;
        animator = topParent.GetComponentInChildren<Animator>();
    }
    
    void Update ()
    {
        bool animating = false;

        foreach (var anim in animator.GetCurrentAnimationClipState(0))
        {
            if (anim.clip.name == "009_sword1")
            {
                animating = true;
            }
        }
    }

    void OnTriggerStay(Collider other)
    {
        if(other.gameObject.tag=="Guard")
        {
            bool animating = false;

            // The clip is checked on every stay event, so a guard already inside the trigger is
            // hit as soon as the swing starts.
            foreach (var anim in animator.GetCurrentAnimationClipState(0))
            {
                if(anim.clip.name == "009_sword1")
                {
                    animating = true;
                }
            }

            if(animating)
            {
                other.gameObject.GetComponent<ia>().SetSleepingState();
            }

        }
    }
}
