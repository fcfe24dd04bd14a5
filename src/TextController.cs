/*
 * Makes a character throw random words as physics objects once the player is ready to shoot, and
 * stops when the player dies. Update copies readyToShoot. The first time it is true,
 * StartInsulting schedules CreateTextObject after 1 second, then repeats it. When the player state
 * becomes dead, the parent tweens off screen over 6 seconds to x = -5 (left) or x = 5 (right). The
 * scheduled calls are cancelled, and cancelled makes sure this happens only once.
 */
using UnityEngine;
using DG.Tweening;

public class TextController : MonoBehaviour {

    private string[] insultsTexts = new string[19] { "COMUNISTA",
												   "POPULISTA",
												  "DEMAGOGO",
												  "CHAVISTA",
												  "TERRORISTA",
												   "COLETAS",
												  "PERROFLAUTA",
												  "PROETARRA",
													"PROFETA",
												   "VENDE HUMO",
													"RADICAL",
												   "ANTISISTEMA",
												   "SALVAPATRIAS",
                                                    "BANANERO",
												   "ANARQUISTA",
												   "EXTREMISTA",
												   "VIVIDOR",
												   "BOLIVARIANO",
												   "EXPROPIADOR"
												   
	};

    private playerController pController;
    private UIController controller;
    public GameObject textInsult;

    GameObject textInsultNewInstance;

    public bool isOnLeft;
    public bool isFirstCharacter;
    public bool isOnScreen;

    GameObject politician;

    bool shoot;
    bool canStartInsulting = true;
    bool cancelled;
    protected Animator animator;

    // Use this for initialization
    void Start()
    {
        animator = GetComponent<Animator>();
        pController = GameObject.Find("Player").GetComponent<playerController>();
    }

    public void StartInsulting(){        
        // The repeat interval is picked once per call, for example 2.4 s, and is then used for
        // every shot.
        InvokeRepeating("CreateTextObject", 1, Random.Range(2f, 3f));
    }

    public void StopInsulting() {
        CancelInvoke();
    }


    // Update is called once per frame
    void Update() {

        shoot = pController.readyToShoot;

        // canStartInsulting keeps StartInsulting to a single call while readyToShoot stays true.
        if (shoot && canStartInsulting) {
            StartInsulting();
            canStartInsulting = false;
        }

        if (!cancelled)
        {
            if (playerController.currentState == playerController.playerStates.dead)
            { 
                if (isOnLeft)
                {
                    transform.parent.gameObject.transform.DOMoveX(-5,6);
                }
                else
                {
                    transform.parent.gameObject.transform.DOMoveX(5, 6);
                }
                CancelInvoke();
                cancelled = true;
            }
            
        }

    }
		
		
	void CreateTextObject() {
					
					// Sets the text on the template object itself before cloning, so the clone
					// gets this word and the template keeps the last word picked.
					textInsult.GetComponent<TextMesh>().text = insultsTexts[Random.Range(0, insultsTexts.Length)];
					textInsultNewInstance = Instantiate(textInsult) as GameObject;
					// Each clone gets a trigger BoxCollider2D. The template also needs a
					// Rigidbody2D, because the force is applied through rigidbody2D below.
					textInsultNewInstance.gameObject.AddComponent<BoxCollider2D>();
					textInsultNewInstance.GetComponent<BoxCollider2D>().isTrigger = true;

					if (isOnLeft) {
					textInsultNewInstance.transform.parent = transform;
					// Left-side characters spawn the text 9 units to their left and push it right
					// with a force of 250 to 324, because the int Range excludes 325.
					textInsultNewInstance.transform.position = new Vector3 (transform.position.x - 9, transform.position.y + 0.45f);
					textInsultNewInstance.rigidbody2D.AddForce(Random.Range(250, 325) * Vector2.right);
					}  
					else {
					textInsultNewInstance.transform.parent = transform;
					// Right-side characters spawn the text 4 units to their right and push it left
					// with the same range of force.
					textInsultNewInstance.transform.position = new Vector3 (transform.position.x + 4, transform.position.y + 0.45f);
					textInsultNewInstance.rigidbody2D.AddForce(Random.Range(250, 325) * -Vector2.right);
					}
					
					// Fires the animator trigger "disparo" for each thrown word.
					animator.SetTrigger("disparo");
	}


}
