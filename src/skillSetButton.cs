/*
 * Shows a skill icon in a slot and runs its cooldown display. makeCooldown starts a coroutine that
 * clears the skill's isCooldown flag when the time runs out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class skillSetButton : MonoBehaviour
{
    public Image image;
    public Image cooldownBoard;
    public TextMeshProUGUI cooldownText;

    public void applyImageSkill(Sprite _icon)
    {
        image.enabled = true;
        image.sprite = _icon;
    }

    public void clearImageSkill()
    {
        image.enabled = false;
    }

    public void makeCooldown(float time, skillSet _thatSkill)
    {
        cooldownBoard.gameObject.SetActive(true);
        StartCoroutine(waitOfCooldown(time, _thatSkill));
    }
    IEnumerator waitOfCooldown(float timeCooldown, skillSet _thatSkill)
    {
        float firstValueofTimeCooldown = timeCooldown;
        // Counts down by the frame time, showing one decimal and a fill ratio. For example, 5 s
        // after 1 s shows 4.0 at fill 0.8. A time of zero or less skips straight to clearing the
        // cooldown.
        while(timeCooldown > 0)
        {
            timeCooldown -= Time.deltaTime;
            cooldownText.text = timeCooldown.ToString("F1");
            cooldownBoard.fillAmount = timeCooldown / firstValueofTimeCooldown;
            yield return new WaitForSeconds(0.0f);
        }
        cooldownBoard.gameObject.SetActive(false);
        _thatSkill.isCooldown = false;
    }
}
