/*
 * Goal trigger: when a Ball-tagged object enters, it reports the goal to the controller, spawns
 * the explosion at the ball, and hides the ball and its projector until the next kickoff shows
 * them again.
 */
using UnityEngine;

public class SP_GoalScript : MonoBehaviour
{
    public bool isBlue;
    public GameObject explosion;
    private GameObject ballProjector;
    private GameObject gameController;

    void Start()
    {
        ballProjector = GameObject.FindWithTag("BallProjector");
        gameController = GameObject.FindWithTag("GameController");
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Ball")
        {
            gameController.GetComponent<SP_GameController>().setGoalScore(isBlue);
            Instantiate(explosion, other.gameObject.transform.position, other.gameObject.transform.rotation);
            ballProjector.SetActive(false);
            other.gameObject.SetActive(false);
        }
    }
}
