/*
 * Moves its object along its local right at speed. release_method sets that speed, enables the hit
 * box and schedules destruction after timeDestroy seconds.
 */
using UnityEngine;

public class dragon_charge_move : MonoBehaviour
{
   public float speed;
   public float timeDestroy;

   // Update is called once per frame
   void Update()
   {
      transform.Translate(Vector2.right * speed * Time.deltaTime);
   }

   public void release_method(float _speed)
   {
      speed = _speed;
      GetComponent<BoxCollider2D>().enabled = true;
      Invoke("destroyFunction", timeDestroy);
   }

   private void destroyFunction()
   {
      Destroy(gameObject);
   }
}
