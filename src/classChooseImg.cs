/*
 * Finds the entry in the grandparent choosingClass whose class_index equals the given number,
 * shows its sprite, and shows the first child's Image only when that class is locked.
 */
using UnityEngine;
using UnityEngine.UI;

public class classChooseImg : MonoBehaviour
{
    public void applyCurrentIndex(int index) {
        foreach (var classInfo in transform.parent.parent.GetComponent<choosingClass>().classInfo)
        {
            if(classInfo.class_index == index) {
                transform.GetChild(0).GetComponent<Image>().enabled = classInfo.isLock; 
                GetComponent<Image>().sprite = classInfo.class_img;
            }
        }
    }
}
