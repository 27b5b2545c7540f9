/*
 * Grid decoration that plays a directional particle trail while it moves to a new position.
 * MoveToTargetPosition aims the effect at the target before starting the base movement. The
 * overridden movement coroutine stops the effect after the move plus a short delay.
 */
using System.Collections;
using System.Collections.Generic;
using Fentaza.Dreamscapes;
using UnityEngine;

public class Lotus : GridDecoration
{
    private WaitForSeconds waitLotusEffect;
	public ParticleSystem lotusMoveEffect;
	public Transform lotusMoveTransform;
	public float lotusDelayDisable = 0.2f;
	public float offset = 0.2f;

    void Start()
    {
        lotusMoveEffect.gameObject.SetActive(false);
        // The wait object is cached once and reused by every move, so a later change to
        // lotusDelayDisable has no effect.
        waitLotusEffect = new WaitForSeconds(lotusDelayDisable);
    }

    private void RotateParticle(Vector3 targetPosition)
    {
        var particleparam = lotusMoveEffect.main;

        var rot = particleparam.startRotation;

        var dir = targetPosition - transform.position;
        // This is the angle from the decoration to the target: a target straight to the right
        // gives 0 degrees, and one straight up gives 90.
        var angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
        var rotation = Quaternion.AngleAxis(angle, Vector3.forward);
        var resultAngle = rotation.eulerAngles.z * Mathf.Deg2Rad;

        particleparam.startRotation = resultAngle;
        
        lotusMoveTransform.rotation = rotation;

        var rotationOffsetPos = Vector3.zero;
		// Places the trail offset units behind the decoration, opposite the direction of travel.
		// Moving right with an offset of 0.2 puts it at (-0.2, 0).
		rotationOffsetPos.x = (-Mathf.Cos(resultAngle)) * offset;
		rotationOffsetPos.y= (-Mathf.Sin(resultAngle)) * offset;
		lotusMoveTransform.localPosition = rotationOffsetPos;
    }

    public override void MoveToTargetPosition(Vector3 targetPosition)
    {
        RotateParticle(targetPosition);
        lotusMoveEffect.gameObject.SetActive(true);
        lotusMoveEffect.Play();
        base.MoveToTargetPosition(targetPosition);
    }

    protected override IEnumerator Coroutine_MoveToPosition(Vector3 targetPosition)
    {
        yield return base.Coroutine_MoveToPosition(targetPosition);
        yield return waitLotusEffect;

        lotusMoveEffect.Stop();
    }
}
