/*
 * A damage target that subtracts each hit from currentHp, logs it and has showDamageText display
 * the amount.
 */
using UnityEngine;

public class Dummy : MonoBehaviour
{
   public float maxHp;
   public float currentHp;

   public void takeDamage(float amount)
   {
      currentHp -= amount;
      print(transform.name + " took damage : " + amount);
      GetComponent<showDamageText>().activate_showing(amount);
   }
}
