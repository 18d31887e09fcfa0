/*
 * Connects to Photon on start and joins the lobby; StartGame then joins or creates the single room
 * "room1" under the typed nickname. After joining it waits 3 seconds and checks the name against
 * playerNameList, which earlier joiners fill through buffered RPCs. A duplicate leaves the room
 * and shows the name panel again; otherwise the name is registered for everyone, the class id is
 * passed to gameManagerServer, and scene 1 loads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;
using Photon.Realtime;
using TMPro;

public class roomManager : MonoBehaviourPunCallbacks
{
    /// <summary>
    /// Assigned in Awake, so the most recently awakened instance wins.
    /// </summary>
    public static roomManager instance;

    public int _classId = 0;
    
    public GameObject connectingPanel;

    PhotonView pv;

    [Header("UI")]
    public TMP_InputField inputField;
    public GameObject enternamePanel;
    public GameObject bgVideo;

    [Space]
    public GameObject cam;

    public List<string> playerNameList = new List <string>();
    
    void Awake()
    {
        instance = this;
    }
    private void Start() {
        pv = GetComponent<PhotonView>();
        PhotonNetwork.ConnectUsingSettings();
    }

    public override void OnConnectedToMaster()
    {
        base.OnConnectedToMaster();
        Debug.Log("Connecting to Lobby...");
        connectingPanel.SetActive(false);
        PhotonNetwork.JoinLobby();
    }
    public override void OnJoinedLobby()
    {
        base.OnJoinedLobby();
        Debug.Log("Connected to Lobby");
    }

    public override void OnJoinedRoom()
    {
        base.OnJoinedRoom();
        Debug.Log("Connected to Room");

        

        enternamePanel.SetActive(true);
        connectingPanel.SetActive(false);

        StartCoroutine(waitForCheckName());
        
    }

    IEnumerator waitForCheckName(){
        // The 3 second wait gives buffered updatePlayerNameList calls time to arrive before the
        // duplicate check.
        yield return new WaitForSeconds(3);
        if(checkPlayerNameHasUsed(inputField.text)){
            
            enternamePanel.SetActive(true);
            connectingPanel.SetActive(false);
            
            PhotonNetwork.LeaveRoom();
        }
        else{
            // AllBuffered also delivers this name to players who join later, keeping their lists
            // complete.
            pv.RPC("updatePlayerNameList", RpcTarget.AllBuffered,inputField.text);

            gameManagerServer._classId = _classId;

            PhotonNetwork.LoadLevel(1);
        }
    }
    
    public void StartGame()
    {
        // An empty name does not start a connection.
        if (inputField.text == "") return;
        Debug.Log("Connecting...");
        PhotonNetwork.LocalPlayer.NickName = inputField.text;
        enternamePanel.SetActive(false);
        connectingPanel.SetActive(true);
        PhotonNetwork.JoinOrCreateRoom("room1",null,null,null);
    }

    [PunRPC]
    void updatePlayerNameList(string _playerName){
        print("are you doing this?");
        playerNameList.Add(_playerName);
    }

    bool checkPlayerNameHasUsed(string _playerName){
        foreach(string pl in playerNameList){
            if(pl == _playerName){
                return true;
            }
        }

        return false;
    }
}
