/*
 * Moves the locally owned player each frame from keyboard axes, skipping input while the player is
 * typing. Speed is recomputed every frame from playerStat.apply_speed and a multiplier, so stat
 * changes apply at once. setCanMove and setMoveSpeedMulti let other code freeze or scale movement.
 */
using UnityEngine;
using Photon.Pun;

public class movement : MonoBehaviour
{
    private Rigidbody2D rb;
    private PhotonView pv;
    public float speed;
    public Animator animator;

    public playerStat PlayerStat;

    private float speedMulti = 4f;
    private bool canMove = true;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        pv = GetComponent<PhotonView>();

        //-----------
        if (pv.IsMine)
        {
            GetComponent<movement>().enabled = true;
        }
    }

    // Update is called once per frame
    void Update()
    {

        if (canMove) {
            // For example, apply_speed 100 with the default multiplier 4 gives 100 / 20 * 4 = 20
            // units per second.
            speed = PlayerStat.apply_speed/20f * speedMulti;
        } else {
            speed = 0f;
        }

        if (pv.IsMine) {
            if (!GetComponent<playerSetup>().ifTyping())
                move();
            
        }

    }

    void move() {
        if (canMove) {
            float directionX = Input.GetAxisRaw("Horizontal");
            float directionY = Input.GetAxisRaw("Vertical");

            animator.SetFloat("Horizontal", directionX);
            animator.SetFloat("Vertical", directionY);
            
            if (directionX != 0 || directionY != 0) {
                animator.SetFloat("speed", 1f);
            } else {
                animator.SetFloat("speed", 0);
            }

            // Normalizing keeps diagonals from being faster: input (1, 1) becomes about (0.707,
            // 0.707) before scaling by speed.
            rb.velocity = new Vector2(directionX, directionY).normalized * speed;
        } else {
            rb.velocity = new Vector2(0f, 0f);
            animator.SetFloat("speed", 0);
        }
    }

    public void setCanMove(bool _bool) {
        canMove = _bool;
    }

    public void setMoveSpeedMulti(float _speedMulti) {
        speedMulti = _speedMulti;
    }
}
