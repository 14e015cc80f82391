/*
 * Switches a character between animation and physics. Start gathers every child Rigidbody and
 * begins in animated mode with them kinematic. ActivateRagdoll hands the bodies to physics and
 * stops the Animator.
 */
using UnityEngine;

public class Ragdoll : MonoBehaviour
{
    Rigidbody[] rigidBodies;
    Animator animator;

    void Start()
    {
        rigidBodies = GetComponentsInChildren<Rigidbody>();
        animator = GetComponent<Animator>();
        DeactivateRagdoll();
    }

    public void DeactivateRagdoll()
    {
        foreach (var rigidBody in rigidBodies)
        {
            rigidBody.isKinematic = true;
        }

        animator.enabled = true;
    }

    public void ActivateRagdoll()
    {
        foreach (var rigidBody in rigidBodies)
        {
            rigidBody.isKinematic = false;
        }

        animator.enabled = false;
    }

    public void ApplyForce(Vector3 force)
    {
        var hips = animator.GetBoneTransform(HumanBodyBones.Hips);
        var rigidBody = hips.GetComponent<Rigidbody>();
        // VelocityChange adds the vector straight to the hips' velocity and ignores mass.
        rigidBody.AddForce(force, ForceMode.VelocityChange);
    }
}
