/*
 * Tracks whether an object tagged PlayerFPS is inside this trigger, setting onTriggerEnter on
 * entry and clearing it on exit.
 */
using UnityEngine;


public class CarEntrance : MonoBehaviour
{
    [System.NonSerialized]
    public bool onTriggerEnter;

    void Awake()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "PlayerFPS")
        {
            onTriggerEnter = true;
        }

    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "PlayerFPS")
        {
            onTriggerEnter = false;
        }

    }

    public void GetOnTriggerState()
    {

    }
}
