/*
 * Declares an empty MonoBehaviour component with no fields or behaviour.
 */
using Slate;
using UnityEngine;

public class SlateCinematicsController : MonoBehaviour
{
	public SlateCinematicsController() : base()
	{
	}
}
