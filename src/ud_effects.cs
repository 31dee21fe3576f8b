/*
 * Turns a spawned effect by a random z angle of up to ±randrol degrees at Start. Every frame it
 * resets kotei's world rotation to identity, so that part stays upright.
 */
using UnityEngine;
using System;


public class ud_effects : MonoBehaviour
{

    public float randrol;

    public Transform kotei;
    private Quaternion koteirol;

    // Use this for initialization
    void Start ()
    {
        Vector3 rollang = transform.rotation.eulerAngles;
        rollang.z += UnityEngine.Random.Range(-randrol, randrol);
        transform.rotation = Quaternion.Euler(rollang);
    }

    // Update is called once per frame
    void Update ()
    {

        if (kotei != null)
        {
            kotei.transform.rotation=Quaternion.identity;
        }
    }
}
