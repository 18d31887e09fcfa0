/*
 * Fades the sprite out by lowering its alpha from 1 by fade_power per second, keeping its color
 * white.
 */
using UnityEngine;

public class keepfade : MonoBehaviour
{
    public float fade_power;
    private float fade_value = 1f;

    private SpriteRenderer sr;

    private void Start() {
        sr = GetComponent<SpriteRenderer>();
    }

    void Update()
    {
        fade_value -= fade_power * Time.deltaTime;
        this.sr.color = new Color(1f, 1f, 1f, fade_value);
    }
}
