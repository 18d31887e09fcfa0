/*
 * Each changePicture call advances to the next sprite in bgWalls and wraps to the first after the
 * last; the first call shows index 1, since the index starts at 0.
 */
using UnityEngine;

public class bgAnimationChangePicture : MonoBehaviour
{
    public Sprite[] bgWalls;
    private int current_index;
    private SpriteRenderer sr;
    // Start is called before the first frame update
    void Start()
    {
        sr = GetComponent<SpriteRenderer>();
    }

    public void changePicture()
    {
        current_index ++;
        if(current_index > bgWalls.Length - 1) {
            current_index = 0;
        }
        sr.sprite = bgWalls[current_index];
    }
}
