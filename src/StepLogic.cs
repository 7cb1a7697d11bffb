/*
 * Turns a tapped position into a step stone and a jump target for MoveLogic, optionally through a
 * two-tap jump preview drawn by PlayerMovePreview. The previous stone is held in oldStone until
 * DestroyOldStone removes it, and Reset clears the references, the platforms and any preview.
 * MoveLogic and PlayerMovePreview are fetched in Start, so the public methods depend on it having
 * run.
 */
using UnityEngine;

public class StepLogic : MonoBehaviour
{
    public GameObject StepStone;

    private MoveLogic move;
    private GameObject activeStone;
    private GameObject oldStone;
    private PlayerMovePreview preview;
    private bool previewActive = false;
    private Vector3 previewPosition = new Vector3();

	private void Start () {
        move = GetComponent<MoveLogic>();
        preview = GetComponent<PlayerMovePreview>();
    }

    public void TogglePreview()
    {
        GlobalData.MySettings.JumpPreview = !GlobalData.MySettings.JumpPreview;
        // Turning the setting off also clears a preview already on screen.
        if (!GlobalData.MySettings.JumpPreview && previewActive)
            DestroyPreview();
    }

    public void SpawnStepStone(Vector3 position)
    {
        
        if (!move.IsJumping() && JumpIsPossible(position))
        {
            if (GlobalData.MySettings.JumpPreview)
            {
                // A second tap within 1 unit of the previewed spot confirms it; the stone goes at
                // the stored preview position, not at the new tap.
                if (previewActive && Vector3.Distance(previewPosition, position) < 1)
                {
                    DestroyPreview();
                    if (activeStone != null)
                    {
                        oldStone = activeStone;
                    } 
                    activeStone = (GameObject)Instantiate(StepStone, previewPosition, Quaternion.identity);
                    SetMoveTarget(previewPosition);
                }
                else
                {
                    // Any other tap replaces the old preview with one for the new spot.
                    DestroyPreview();
                    SpawnPreview(position);
                }
            }
            else
            {
                if (activeStone != null)
                {
                    oldStone = activeStone;
                }
                activeStone = (GameObject)Instantiate(StepStone, position, Quaternion.identity);
                SetMoveTarget(position);
            }
        }
    }

    private bool JumpIsPossible(Vector3 targetPosition)
    {
        // Rejects targets more than 0.25 below the player and within 2.6 in z on either side: from
        // (y 0, z 0), a tap at (y -1, z 1) fails while one at (y -1, z 3) passes.
        if(targetPosition.y < transform.position.y - 0.25f)
        {
            if(targetPosition.z > transform.position.z - 2.6f)
            {
                if (targetPosition.z < transform.position.z + 2.6f)
                {
                    return false;
                }
            }
        }
        return true;
    }

    private void SpawnPreview(Vector3 position)
    {
        previewActive = true;
        previewPosition.Set(position.x, position.y, position.z);
        // The arc ends 0.4 above the tap, the same lift SetMoveTarget applies, while
        // previewPosition keeps the unraised point for the stone.
        position.y += 0.4f;
        Vector3 highPosition = new Vector3();
        highPosition.x = 0;
        highPosition.y = position.y + 1;
        // The apex is 1 above the landing point and 1.4 back toward the player in z.
        if (position.z > transform.position.z)
            highPosition.z = position.z - 1.4f;
        else
            highPosition.z = position.z + 1.4f;
        preview.CreatePreview(transform.position, highPosition, position);
    }


    private void DestroyPreview()
    {
        previewActive = false;
        preview.DestroyPreview();
    }

    private void SetMoveTarget(Vector3 position)
    {
        position.y += 0.4f;
        move.SetTarget(position);
    }

    public void DestroyOldStone()
    {
        if(oldStone != null)
        {
            Destroy(oldStone); 
        }
    }

    public void Reset()
    {
        activeStone = null;
        oldStone = null;
        // Removes every object tagged Platform in the scene, not only the stones tracked here.
        GameObject[] platforms = GameObject.FindGameObjectsWithTag("Platform");
        foreach (GameObject pf in platforms)
        {
            Destroy(pf);
        }
        if(previewActive)
            DestroyPreview();
    }
}
