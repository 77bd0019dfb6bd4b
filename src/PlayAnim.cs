/*
 * Plays the object's default Animation clip when the object starts.
 */
using UnityEngine;

public class PlayAnim : MonoBehaviour
{
	void Start ()
    {
        gameObject.animation.Play();
	}
}
