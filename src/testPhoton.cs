/*
 * Pressing B sends testFunction to every client in the room, each printing Hello; there is no
 * ownership check, so every instance that sees the key press sends it.
 */
using Photon.Pun;
using UnityEngine;

public class testPhoton : MonoBehaviour
{
    private PhotonView pv;

    private void Start()
    {
        pv = GetComponent<PhotonView>();
    }
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.B))
        {
            pv.RPC("testFunction", RpcTarget.All);
        }
    }

    [PunRPC]
    void testFunction()
    {
        print("Hello");
    }
}
