/*
 * Class picker carousel: changeCurrentIndexButton steps the current index with wraparound.
 * updateInfoUi shows the selected class's number, name, detail and stats, plays "shake" on the
 * center image, fills seven images with the positions from three before to three after the current
 * one, and stores the selected class_index in the root roomManager.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class choosingClass : MonoBehaviour
{
    public classChooseInfoStruct[] classInfo;
    public int currentIndex = 0;
    public TextMeshProUGUI class_index;
    public TextMeshProUGUI class_name;
    public TextMeshProUGUI class_detail;
    public TextMeshProUGUI class_stat;
    public Image[] images;

    void Start()
    {
        updateInfoUi();
    }


    public void changeCurrentIndexButton(int amount) {
        int maxLength = classInfo.Length - 1;
        currentIndex += amount;
        // Wraps one step past either end: -1 from the first goes to the last, and +1 from the last
        // goes to 0.
        if(currentIndex < 0) {
            currentIndex = maxLength;
        }
        else if (currentIndex > maxLength) {
            currentIndex = 0;
        }

        updateInfoUi();
    }

    public void updateInfoUi() {
        

        print("length : " + classInfo.Length);
        print("current index : " + currentIndex);
        class_index.text = "< " + (currentIndex+1) + " / " + classInfo.Length + " >";
        class_name.text = classInfo[currentIndex].class_name;
        class_detail.text = classInfo[currentIndex].class_detail;
        class_stat.text = classInfo[currentIndex].class_stats;

        images[3].GetComponent<Animation>().Play("shake");
    

        print("this is left most : " + (classInfo.Length - (currentIndex + 2)));
        //for 7 image access set with class index
        //find index left
        images[0].GetComponent<classChooseImg>().applyCurrentIndex(
            //inside parent 
            // if current index - 3 is under 0 , get the class infolengh, then find class info by [classInfo.length + current index - 3] to find minus index by + 
            ((currentIndex -3) < 0 ? (classInfo.Length + (currentIndex -3) ) : (currentIndex-3) )
            );
        // With 5 classes and current index 1, images 0 to 2 get 3, 4 and 0, and images 4 to 6 get
        // 2, 3 and 4.
        images[1].GetComponent<classChooseImg>().applyCurrentIndex(
            ((currentIndex -2) < 0 ? (classInfo.Length + (currentIndex -2) ) : (currentIndex-2) )
            );
        images[2].GetComponent<classChooseImg>().applyCurrentIndex(
            ((currentIndex -1) < 0 ? (classInfo.Length + (currentIndex -1) ) : (currentIndex-1) )
            );
            //current index
        images[3].GetComponent<classChooseImg>().applyCurrentIndex(currentIndex);
            //right 
            // if current index + 1 is over array length , subtract by array length 
        images[4].GetComponent<classChooseImg>().applyCurrentIndex(
            ((currentIndex +1) > (classInfo.Length - 1) ) ? currentIndex + 1 - classInfo.Length : currentIndex+1
        );

        // Each offset is corrected by at most one length; with 5 classes and index 3, +2 gives 5 -
        // 5 = 0.
        images[5].GetComponent<classChooseImg>().applyCurrentIndex(
            ((currentIndex +2) > (classInfo.Length - 1) ) ? currentIndex + 2 - classInfo.Length : currentIndex+2
        );

        images[6].GetComponent<classChooseImg>().applyCurrentIndex(
            ((currentIndex +3) > (classInfo.Length - 1) ) ? currentIndex + 3 - classInfo.Length : currentIndex+3
        );

        
        // The selection kept for the room is the entry's class_index field, not its array
        // position.
        transform.root.GetComponent<roomManager>()._classId = classInfo[currentIndex].class_index;
        
    }
}
