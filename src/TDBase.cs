/*
 * MonoBehaviour whose Start and Update are empty, so attaching it adds no behaviour.
 */
using UnityEngine;

public class TDBase : MonoBehaviour
{
    void Start()
    {
    }
	
    void Update()
    {
		
    }
}
