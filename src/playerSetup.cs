/*
 * Sets up a networked player object. The owner's copy turns on its camera, input and gameplay
 * components, while every copy shows the owner's nickname. It also sends short chat bubbles to all
 * players and applies the class the owner picks, along with its animator. It switches player
 * control off when the character faints and back on when it recovers.
 */
using System.Collections;
using System.Collections.Generic;
using Photon.Pun;
using TMPro;
using UnityEngine;

public class playerSetup : MonoBehaviour
{
    /// <summary>
    /// Each player object sets this in Awake, so it refers to whichever object woke last.
    /// </summary>
    public static playerSetup instance;
    
    #region Components
    public TextMeshPro name_text;
    private PhotonView pv;
    public GameObject cam;
    public GameObject textOnline;
    #endregion

    
    #region UI

    [Header("UI")]
    public TMP_InputField inputField;
    public GameObject inputerCanva;

    #endregion
    
    [Header("Class System")] 
    public string _myClass;
    
    #region Script

    [Header("Script")] 
    public classController ClassControllerScript;
    public raceController RaceControllerScript;
    public movement MovementScript;
    public GameObject AttackingList;
    public uiPlayer uiPlayerScript;
    public inventory inventoryScript;
    public playerStat playerStatScript;
    public attacking attackingScript;
    public GameObject itemHolder;
    public showDamageText showDamageTextScript;
    public GameObject worldspace_canvas;
    #endregion
    
    [Header("Player Animation")]
    public Animator anim_player;
    public RuntimeAnimatorController[] anims;

    #region Set component

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        pv = GetComponent<PhotonView>();
        // Only the local player's copy gets a camera, an input canvas and active control scripts;
        // remote copies keep the state they were spawned with.
        if (pv.IsMine)
        {
            cam.SetActive(true);
            inputerCanva.SetActive(true);
            playerStatScript.enabled = true;
            worldspace_canvas.SetActive(false);
            name_text.color = new Color(0,0.2315674f,1);
            ClassControllerScript.enabled = true;
            MovementScript.enabled = true;
            uiPlayerScript.enabled = true;
            inventoryScript.enabled = true;
            GetComponent<party_system>().enabled = true;
            GetComponent<party_request_warn>().enabled = true;
        }
        name_text.text = pv.Owner.NickName;

    }
    

    public bool ifTyping()
    {
        return inputField.isFocused;
    }

    public void sendText()
    {
        if (!pv.IsMine) return;
        // Sent to All without buffering, so players who join later don't receive earlier messages.
        pv.RPC("showTextOnline" ,RpcTarget.All , inputField.text);
        inputField.DeactivateInputField(false);
        inputField.text = "";
    }

    public void shakeCamera()
    {
        cam.GetComponent<Animator>().SetTrigger("shake");
    }

    [PunRPC]void showTextOnline(string context)
    {
        textOnline.SetActive(true);
        textOnline.GetComponent<TextMeshPro>().text = context;
        // Stopping the running hide timer gives a new message the full 2 seconds before waitForSec
        // hides the bubble.
        StopAllCoroutines();
        StartCoroutine(waitForSec(2f));
    }

    #endregion

    #region set class
    public void setClassPlayer(int classid)
    {
        // Class info is set locally on whichever copy calls this, but only the owner broadcasts
        // the animator change.
        GetComponent<classController>().setClassInfo(classid);
        pv = GetComponent<PhotonView>();
        if (!pv.IsMine) return;
        pv.RPC("changePlayerStartAnimation",RpcTarget.AllBuffered, classid);
    }
    [PunRPC]private void changePlayerStartAnimation(int index)
    {
        // The class id indexes anims directly, so each class id needs a controller at that index.
        anim_player.runtimeAnimatorController = anims[index];
    }
    #endregion

    #region disabled Script when character is fainted
    /// <summary>
    /// False turns off collision, movement, skills, items and damage text when the character
    /// faints; true turns them back on.
    /// </summary>
    public void enabledScript(bool _bool)
    {
        GetComponent<BoxCollider2D>().enabled = _bool;
        MovementScript.setCanMove(_bool);
        uiPlayerScript.enabledSkillAttackingContent(_bool);
        // Boards close in both cases, but the addition board slides only when control is turned
        // off.
        uiPlayerScript.CloseAllBoard();
        uiPlayerScript.activate_dead_scene(_bool);
        if (!_bool)
        {
            uiPlayerScript.slideAdditionBoard();
        }
        attackingScript.enabled = _bool;
        itemHolder.SetActive(_bool);
        showDamageTextScript.enabled = _bool;
    }
    #endregion

    #region Coworkflow

    IEnumerator waitForSec(float time)
    {
        yield return new WaitForSeconds(time);
        textOnline.SetActive(false);
    }

    #endregion
}
