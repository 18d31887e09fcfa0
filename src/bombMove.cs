/*
 * Moves along its local right at a speed that eases toward zero each frame and snaps to 0 below
 * 0.1.
 */
using UnityEngine;

public class bombMove : MonoBehaviour
{
    public float speed;
    public float lerpTime;

    void Start()
    {
        
    }

    void Update()
    {
        if(speed > 0.1) {
            speed = Mathf.Lerp(speed,0,lerpTime * Time.deltaTime);

        }
        else {
            speed = 0;
        }

        transform.Translate(Vector2.right * speed * Time.deltaTime);
        
    }
}
