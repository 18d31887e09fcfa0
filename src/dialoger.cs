using System.Collections;
using System.Collections.Generic;
using Photon.Pun;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class dialoger : MonoBehaviour
{
    /// <summary>
    /// Set when a player enters the trigger and cleared on exit. Update does nothing while it is
    /// null.
    /// </summary>
    Collider2D targetCol = null;
    bool isTalking = false;

    int currentLine = 0;
    public string NPC_name;

    public string[] contentText;
    //pop up
    public GameObject dialogCanvas;

    public Sprite talker_sprite;

    public AudioSource dialogSoundEffect;


    private void OnTriggerEnter2D(Collider2D col)
    {
        // Only the local player's own object reacts, so other networked players passing by open
        // nothing on this client.
        if (col.tag == "Player" && !isTalking && col.GetComponent<PhotonView>().IsMine)
        {
            //open quest pop up
            //canvas -> frame 2 , board ,,text
            dialogCanvas.SetActive(true);
            dialogCanvas.transform.Find("talkerImg").gameObject.SetActive(false);
            col.GetComponent<uiPlayer>().setHintText("Press Space For Talking");
            targetCol = col;
        }
    }


    // Update is called once per frame
    void Update()
    {
        if (!dialogCanvas.activeSelf) return;

        if (targetCol == null) return;

        if (!targetCol.GetComponent<PhotonView>().IsMine) return;

        if (Input.GetKeyDown(KeyCode.Space))
        {

            if (!isTalking)
            {
                dialogCanvas.transform.Find("talkerImg").gameObject.SetActive(true);
                dialogCanvas.transform.Find("talkerImg").GetComponent<Image>().sprite = talker_sprite;
                targetCol.GetComponent<movement>().setCanMove(false);

                isTalking = true;
                OpenDialog(targetCol.gameObject);

            }
            else
            {
                // Example: with 3 lines, presses move currentLine from 0 to 1 to 2, and the next
                // press closes the dialog.
                if (currentLine < contentText.Length-1)
                {
                    currentLine++;
                    GameObject board = dialogCanvas.transform.Find("Frame").Find("board").gameObject;

    
                    // displayContentText starts typing at once, and its first step replaces this
                    // full line with the first character.
                    board.transform.Find("ContentText").GetComponent<TextMeshProUGUI>().text = contentText[currentLine];
                    displayContentText(contentText[currentLine]);
                }
                else
                {  //end diallog
                    // the end

                    CloseDialog();

                }

            }
        }

    }
    private void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag == "Player" && col.GetComponent<PhotonView>().IsMine)
        {
            //close quest pop up
            isTalking = false;
            targetCol.GetComponent<uiPlayer>().hideHintText();
            dialogCanvas.SetActive(false);
            targetCol = null;

        }

    }

    public void displayContentText(string _contentLine){

        // Stopping the running typing loop keeps two loops from writing into the same text box
        // when Space is pressed mid-line.
        StopAllCoroutines();
        StartCoroutine(waitForSec(_contentLine));
    }

    public void OpenDialog(GameObject player)
    { // open frame 2
        //hide inventory
        player.GetComponent<uiPlayer>().ManageSkillBoard(false);

        targetCol.GetComponent<uiPlayer>().hideHintText();

        dialogCanvas.transform.Find("Frame").gameObject.SetActive(true);
        GameObject board = dialogCanvas.transform.Find("Frame").Find("board").gameObject;
        board.transform.Find("NameText").GetComponent<TextMeshProUGUI>().text = NPC_name;
        displayContentText(contentText[currentLine]);

    }

    public void CloseDialog()
    {
        //close frame 2
        dialogCanvas.transform.Find("talkerImg").gameObject.SetActive(false);
        dialogSoundEffect.Stop();
            //manage back player

        targetCol.GetComponent<uiPlayer>().ManageSkillBoard(true);

        currentLine = 0;
        
        isTalking = false;
        // dialog box
        targetCol.GetComponent<movement>().setCanMove(true);
        dialogCanvas.SetActive(false);
        dialogCanvas.transform.Find("Frame").gameObject.SetActive(false);
    }

    /// <summary>
    /// Builds the visible text one character at a time. For example, "Hi" shows "H", then "Hi" 0.06
    /// seconds later. The board is looked up again at each step.
    /// </summary>
    IEnumerator waitForSec(string _contentLine){
        string _result = "";

        dialogSoundEffect.Play();
        for(int i = 0; i < _contentLine.Length; i++){
            

            _result += _contentLine[i];

                GameObject board = dialogCanvas.transform.Find("Frame").Find("board").gameObject;
             

              board.transform.Find("ContentText").GetComponent<TextMeshProUGUI>().text = _result;

            yield return new WaitForSeconds(0.06f);
        }
        // Reached only when the whole line has been typed. A stopped coroutine never gets here,
        // which is why CloseDialog stops the sound itself.
        dialogSoundEffect.Stop();
    }
}
