/*
 * Holds a speed and a charge delay; waitForCharge clears isCharge after chargeWait seconds, and
 * Update checks that flag every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class charge_move : MonoBehaviour
{
    public float speed = 2f;
    public float chargeWait = 1f;
    private bool isCharge = true;

    void Start()
    {
        
    }

    void Update()
    {
        if(!isCharge) {
            
        }
    }

    private IEnumerator waitForCharge() {
        yield return new WaitForSeconds(chargeWait);
        isCharge = false;
    }
}
