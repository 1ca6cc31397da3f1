/*
 * Touch handler for treasure boxes: on each frame with exactly one touch, the touch point is
 * raycast in 2D, and the name of the hit object is parsed as a box number and logged.
 */
using UnityEngine;
using UnityEngine.UI;

public class SecretTreasuresView : MonoBehaviour
{

    public static SecretTreasuresView instance;

    public int lastOpenIndex = 0;

    private void Awake()
    {
        // The last view to wake becomes the static instance.
        instance = this;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        

        if (Input.touchCount == 1)
        {
            // Runs on every frame the finger is down, so one long press calls Click repeatedly.
            Click(Camera.main.ScreenToWorldPoint(Input.touches[0].position));
        }
    }

    void Init()
    {

    }

    public void Click(Vector3 pos)
    {
        Vector2 touchPosition = new Vector2(pos.x,pos.y);

        // A zero direction makes the cast test only the touched point.
        RaycastHit2D hitInformation = Physics2D.Raycast(touchPosition, Vector2.zero);

        if (hitInformation.collider != null)
        {
            GameObject touchedObject = hitInformation.collider.gameObject;

            ClickABox(touchedObject.name);
        }
    }

    /// <summary>
    /// 点击宝箱
    /// </summary>
    public void ClickABox(string boxName)
    {
        int i = 0;

        if (int.TryParse(boxName, out i))
        {
        }
        else
        {
            return;
        }

        Debug.Log(i);
    }
}
