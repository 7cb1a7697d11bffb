/*
 * Draws a dotted jump arc by stepping a point up toward a high point and then down to a landing
 * point, spawning a particle at every step. The particles are kept in a list, so DestroyPreview
 * can remove them all and leave the list empty for the next preview.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerMovePreview : MonoBehaviour {

    public GameObject PreviewParticle;
    private List<GameObject> ActiveParticle = new List<GameObject>();
    public float Accuracy;

    public void CreatePreview(Vector3 startPosition, Vector3 highPosition, Vector3 landPosition)
    {

        Vector3 position = new Vector3();
        position.Set(0, startPosition.y, startPosition.z);

        bool movingUp = false;
        bool finished = false;
        while (!finished) {
            Vector3 changedir = Vector3.zero;
            if (!movingUp)
            {
                Vector3 high = highPosition - position;
                float highlength = high.magnitude;
                Vector3 highnorm = high / highlength;

                float heightFactor = high.y;
                // Rise per step is capped: a gap of 3 upward gives 10 * 1.5 = 15 units, and a gap
                // of 0.8 gives 8.
                if (heightFactor > 1.5f)
                    heightFactor = 1.5f;
                changedir.y += 10 * heightFactor;
                if (Mathf.Abs(high.z) > 0.1f)
                    changedir.z += highnorm.z * 10;
                if (Mathf.Abs(high.y) <= 0.5f && Mathf.Abs(high.z) <= 0.5f)
                    movingUp = true;
            }
            else
            {
                Vector3 land = landPosition - position;
                float landlength = land.magnitude;
                Vector3 landnorm = land / landlength;

                changedir.y -= 10;

                // The descent falls 10 units per step while steering in z, and stops once within
                // 0.5 of the landing z, whatever the height.
                if (Mathf.Abs(land.z) > 0.5f)
                {
                    changedir.z += landnorm.z * 10;
                }
                else
                    finished = true;     
            }
            
            // Accuracy sets the steps per unit: with Accuracy 20, a move of 10 becomes a step of
            // 0.5, so particles sit closer together.
            position += changedir * (1f / Accuracy);

            ActiveParticle.Add((GameObject)Instantiate(PreviewParticle, position, Quaternion.identity));
        }
    }

    public void DestroyPreview()
    {
        foreach (GameObject particle in ActiveParticle)
        {
            Destroy(particle);
        }
        ActiveParticle.Clear();
    }
}
