/*
 * Holds a class flag, buttons and a roomManager reference; it has no methods.
 */
using UnityEngine;
using UnityEngine.UI;

public class classSelect : MonoBehaviour
{
    public bool isClass;
    public Button[] buttons;
    public roomManager _roomManager;

}
