/*
 * Plays one of four inspector-assigned AudioSources; each public method calls Play on its own
 * source, so that source must be assigned before the method is used.
 */
using Photon.Pun;
using Photon.Realtime;
using System.Timers;
using UnityEngine;
public class sound_effect : MonoBehaviour
{
    public AudioSource button_click;
    public AudioSource eat;
    public AudioSource heal;
    public AudioSource button_click_burp;
    public void play_button_click_sound()
    {
        button_click.Play();
    }

    public void play_eat_sound()
    {
        eat.Play();
    }

    public void play_heal_sound()
    {
        heal.Play();
    }

    public void play_click_burp_sound()
    {
        button_click_burp.Play();
    }

}
