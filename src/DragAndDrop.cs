/*
 * Lets the player drag objects tagged SourceFruits with the first touch onto a matching object
 * whose name ends in _target, snapping and locking each one that is released close enough. A
 * static counter shared by all instances counts the locks. When it reaches the number of
 * SourceFruits, every source and target Rigidbody2D becomes dynamic, EndLevel shows a message, and
 * EndGame switches between the Level1 and Level2 scenes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class DragAndDrop : MonoBehaviour
{
    private bool moveAllowed;

    private Collider2D col;

    /// <summary>
    /// Starting position; a piece returns here when it is dropped off target.
    /// </summary>
    private Vector2 _initialPosition;

    Transform targetPos;

    /// <summary>
    /// Once true, Update ignores touches on this piece, so a locked piece cannot be moved again.
    /// </summary>
    [SerializeField] bool locked = false;

    [SerializeField] AudioClip touchSound;

    AudioSource audioSource;

    [SerializeField] AudioClip lockSound;

    public GameObject Pozadi;

    /// <summary>
    /// Static, so every DragAndDrop instance shares it; each instance's Start sets it back to zero.
    /// </summary>
    static int numberOfLocked;

    Text txt;

    GameObject[] sourceFruits;

    GameObject[] targetFruits;

    private void Awake()
    {
        _initialPosition = transform.position;
        audioSource = GetComponent<AudioSource>();
        // The length of sourceFruits is the number of locks that ends the level.
        sourceFruits = GameObject.FindGameObjectsWithTag("SourceFruits");
        targetFruits = GameObject.FindGameObjectsWithTag("TargetFruits");
    }

    // Start is called before the first frame update
    void Start()
    {
        col = GetComponent<Collider2D>();
        txt = GameObject.Find("Text").GetComponent<Text>();
        numberOfLocked = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // Only the first touch is read, and only objects tagged SourceFruits respond.
        if (Input.touchCount > 0 && !locked && tag == "SourceFruits")
        {
            Touch touch = Input.GetTouch(0);

            Vector2 touchPosition = Camera.main.ScreenToWorldPoint(touch.position);

            if (touch.phase == TouchPhase.Began)
            {
                // The drag starts only when the collider found at the touch point is this object's
                // own collider.
                Collider2D hit = Physics2D.OverlapPoint(touchPosition);
                if (col == hit)
                {
                    // The target is found by name: a collider named Pear pairs with an object
                    // named Pear_target.
                    targetPos = GameObject.Find(col.name + "_target").transform;
                    moveAllowed = true;
                    audioSource.PlayOneShot(touchSound);
                }
            }

            if (touch.phase == TouchPhase.Moved)
            {
                
                if (moveAllowed == true)
                {
                    transform.position = touchPosition;
                    // Red while dragging, and sorting order 7 draws the piece above pieces at 5.
                    GetComponent<SpriteRenderer>().color = Color.red;
                    GetComponent<SpriteRenderer>().sortingOrder = 7;
                    // The test is a square box of 0.5 units on each axis, not a circle: an offset
                    // of (0.4, 0.5) counts as on target, (0.6, 0) does not.
                    if ((Mathf.Abs(transform.position.x - targetPos.position.x) <= 0.5f) && (Mathf.Abs(transform.position.y - targetPos.position.y) <= 0.5f))
                    {
                        GetComponent<SpriteRenderer>().color = Color.yellow;
                    }
                }
            }
            // targetPos is only set after this piece has been touched, so a piece that was never
            // touched skips this block.
            if (touch.phase == TouchPhase.Ended && targetPos != null)
            {
                if ((Mathf.Abs(transform.position.x - targetPos.position.x) <= 0.5f) && (Mathf.Abs(transform.position.y - targetPos.position.y) <= 0.5f))
                {
                    locked = true;
                    transform.position = new Vector2(targetPos.position.x, targetPos.position.y);
                    GetComponent<SpriteRenderer>().sortingOrder = 5;
                    GetComponent<SpriteRenderer>().color = Color.white;
                    audioSource.PlayOneShot(lockSound);
                    numberOfLocked++;
                    // All source pieces are now locked.
                    if (numberOfLocked == sourceFruits.Length)
                    {
                        foreach (GameObject sourceFruit in sourceFruits)
                        {
                            sourceFruit.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
                        }
                        foreach (GameObject targetFruit in targetFruits)
                        {
                            targetFruit.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
                        }
                        // EndLevel runs after 2 seconds and calls EndGame 5 seconds later, so the
                        // next scene loads about 7 seconds after the last lock.
                        Invoke("EndLevel",2);
                    }
                }
                else
                {
                    // A miss clears the drag, restores the normal colour and order, and sends the
                    // piece back to its start.
                    moveAllowed = false;
                    GetComponent<SpriteRenderer>().sortingOrder = 5;
                    GetComponent<SpriteRenderer>().color = Color.white;
                    transform.position = _initialPosition;
                }
            }
        }
    }

    void EndLevel()
    {
        txt.text = "VÝBORNĚ!";
        Invoke("EndGame", 5);
    }

    void EndGame()
    {
        // Any scene other than Level1 loads Level1, so play alternates between the two levels.
        if (SceneManager.GetActiveScene().name == "Level1")
        {
            SceneManager.LoadScene("Level2");
        }
        else
        {
            SceneManager.LoadScene("Level1");



        }

        
        
    }




}
