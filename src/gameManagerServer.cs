using Photon.Pun;
using UnityEngine;

public class gameManagerServer : MonoBehaviour
{
    // class picked in the lobby, set by roomManager before the world loads
    public static int _classId = 0;

    public Transform spawnPoint;

    void Start()
    {
        GameObject player = PhotonNetwork.Instantiate("Player", spawnPoint.position, Quaternion.identity);
        player.GetComponent<playerSetup>().setClassPlayer(_classId);
        player.GetComponent<playerStat>().setSpawnPoint(spawnPoint);
    }
}
