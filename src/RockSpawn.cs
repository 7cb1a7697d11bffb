/*
 * Repeatedly warns of a rock and then drops it. While idle, Update counts up to BaseTimeInterval,
 * then plays a warning and picks a random screen spot between the left and right end markers.
 * During the warning, OnGUI draws a pulsing preview texture there. After PreviewTimeInterval, a
 * rock is spawned above the matching world point and the cycle restarts. Bounds and preview size
 * are recomputed whenever the main camera's pixel rectangle changes.
 */
using UnityEngine;

public class RockSpawn : MonoBehaviour 
{
    public float BaseTimeInterval;
    public float PreviewTimeInterval;
    public GameObject Rock;
    public Texture PreviewTexture;
    public int Size;

    private float time = 0;
    private float timeInterval = 0;

    private bool rockPreview = false;
    private Rect previewPosition;
    private Rect previewPositionNow;
    private Vector3 rockPosition;
    private float previewTime = 0;

    private GameObject lastRock;

    private int screenboundLeft;
    private int screenboundRight;
    private int screenboundTop;
    private Rect activeViewport;

    private float sizeForView;

    /// <summary>
    /// Pulse amount in percent of the base preview size, swinging between 0 and sizePercentageMax.
    /// </summary>
    private float sizePercentage = 0;
    private bool sizePercentageGrow = true;
    private float sizePercentageMax = 75;

    void Start()
    {
        activeViewport = Camera.main.pixelRect;
        SetScreenBounds();
    }
    void Update()
    {
        // A changed viewport moves the marker screen positions and the preview scale, so both are
        // recomputed.
        if (activeViewport != Camera.main.pixelRect)
        {
            activeViewport = Camera.main.pixelRect;
            SetScreenBounds();
        }

        if (!rockPreview)
        {
            // Re-read on every idle frame, so a changed BaseTimeInterval applies to the next wait.
            timeInterval = BaseTimeInterval;

            time += Time.deltaTime;
            if (time >= timeInterval)
            {
                time = 0;
                previewTime = 0;
                rockPreview = true;
                sizePercentageGrow = true;
                sizePercentage = 0;

                GlobalData.MySoundLogic.RockWarning.Play();

                // Integer Random.Range excludes screenboundRight, so x runs from the left marker's
                // screen x to one pixel short of the right one. y is the viewport's pixelRect.y
                // offset.
                previewPosition = new Rect(Random.Range(screenboundLeft
                                                        , screenboundRight)
                                                        , screenboundTop
                                                        , sizeForView
                                                        , sizeForView);

                previewPositionNow = new Rect(Random.Range(screenboundLeft
                                                           , screenboundRight)
                                                           , screenboundTop
                                                           , sizeForView
                                                           , sizeForView);

            }
        }
        else
        {
            previewTime += Time.deltaTime;

            if (sizePercentageGrow)
            {
                // At 60 percent per second, the pulse takes about 1.25 s to reach 75 and as long
                // to shrink back.
                sizePercentage += Time.deltaTime * 60;
                if (sizePercentage >= sizePercentageMax)
                {
                    sizePercentageGrow = false;
                }
            }
            else
            {
                sizePercentage -= Time.deltaTime * 60;
                if(sizePercentage <= 0)
                {
                    sizePercentageGrow = true;
                }
            }

            // Dividing by 100/p adds p percent of the base size. With a 40-pixel base and p = 50,
            // width and height become 60 and x moves 20 left, so the right edge stays put. At p =
            // 0 the divisor is infinity and nothing is added.
            previewPositionNow.height = previewPosition.height + previewPosition.height/(100 / sizePercentage);
            previewPositionNow.width = previewPosition.width + previewPosition.width / (100 / sizePercentage);
            previewPositionNow.x = previewPosition.x - previewPosition.width/(100/sizePercentage);


            if (previewTime >= PreviewTimeInterval)
            {
                rockPreview = false;

                // The preview point is mapped to world space at depth 17. The rock is then set at
                // x 0, 40 units higher and 1 unit further in z.
                rockPosition = Camera.main.ScreenToWorldPoint(new Vector3(previewPosition.x, previewPosition.y, 17));
                rockPosition.Set(0, rockPosition.y + 40, rockPosition.z + 1);
                lastRock =  (GameObject)Instantiate(Rock, rockPosition, Quaternion.identity);
            }
        }
    }
    public void Reset()
    {
        // Cancels any pending warning and restarts the timer. Only the most recently spawned rock
        // is destroyed.
        rockPreview = false;
        time = 0;
        previewTime = 0;
        timeInterval = BaseTimeInterval;
        if (lastRock != null)
        {
            Destroy(lastRock);
            lastRock = null;
        }
    }

    void SetScreenBounds()
    {
        screenboundLeft = (int)Camera.main.WorldToScreenPoint(GameObject.Find("LeftEndMark").transform.position).x;
        screenboundRight = (int)Camera.main.WorldToScreenPoint(GameObject.Find("RightEndMark").transform.position).x;
        screenboundTop = (int)Camera.main.pixelRect.y;
        // Preview size scales with the viewport width against a 480-pixel reference, so Size 40 at
        // 720 pixels gives 60.
        sizeForView = Size * (Camera.main.pixelWidth / 480f);
    }

    void OnGUI()
    {
        
        if (rockPreview)
        {

            GUI.DrawTexture(previewPositionNow, PreviewTexture, ScaleMode.ScaleToFit, true, 0);
            
        }
    }
}
