/*
 * Shows and hides a class board and a race board, filling each board's child "content" text and
 * "icon" image from contents and sprites at the given index. Both boards read the same arrays, so
 * the index must be in range of both.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class onMouseOver : MonoBehaviour
{
    public GameObject classBoard;
    public GameObject raceBoard;

    public string[] contents;

    public Sprite[] sprites;

    public void CancelClassBoard() {
        classBoard.SetActive(false);
    }

    public void CancelRaceBoard() {
        raceBoard.SetActive(false);
    }

    public void ShowClassBoard(int index) {
        classBoard.SetActive(true);

        classBoard.transform.Find("content").GetComponent<TextMeshProUGUI>().text = contents[index];
        classBoard.transform.Find("icon").GetComponent<Image>().sprite = sprites[index];
    }

    public void ShowRaceBoard(int index) {
        raceBoard.SetActive(true);

        raceBoard.transform.Find("content").GetComponent<TextMeshProUGUI>().text = contents[index];
        raceBoard.transform.Find("icon").GetComponent<Image>().sprite = sprites[index];
    }

}
