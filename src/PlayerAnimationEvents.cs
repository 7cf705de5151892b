/*
 * Plays FootStepSfx at this object's current position through Agent.PlayClipAt when
 * PlayFootStepSound is called.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerAnimationEvents : MonoBehaviour
{
    public AudioClip FootStepSfx;

    public virtual void PlayFootStepSound()
    {
        Agent.PlayClipAt(FootStepSfx, transform.position);
    }
    public void Main(){}
}
