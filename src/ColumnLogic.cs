/*
 * Drives a column that slides along z from one side, randomly chosen at Start, toward the centre
 * and back. It loops through forward, back and wait. Forward runs at three times Speed until 8
 * units from centre, then plays a sound and turns back. Back runs at Speed until it returns to 21
 * units out, then waits 0.75 s before the next push. Touching a DefLine trigger reverses a forward
 * push at once and holds the column in wait until the line is left.
 */
using System;
using UnityEngine;

public class ColumnLogic : MonoBehaviour 
{
    public float Speed;
    private enum ColumnMove
    {
        forward,
        back,
        wait
    }
    private enum ColumnSide
    {
        Left,
        Right
    }
    private ColumnSide side;
    /// <summary>
    /// Defaults to forward, the first enum value, so the first push starts on the first frame.
    /// </summary>
    private ColumnMove move;
    private float waitTime;
    private bool stop = false;
    private Renderer render;

    void Start()
    {
        render = transform.FindChild("Column01").renderer;

        // Integer Random.Range excludes the upper bound, giving 1 to 999, so Left wins 499 of 999
        // draws.
        int random = UnityEngine.Random.Range(1, 1000);
        if (random < 500)
        {
            side = ColumnSide.Left;
            transform.position = new Vector3(0, transform.position.y, -21);
            transform.eulerAngles = new Vector3(90, 0, 0);
        }
        else
        {
            side = ColumnSide.Right;
            transform.position = new Vector3(0, transform.position.y, 21);
            transform.eulerAngles = new Vector3(90, 180, 0);
        }
    }
	
	void Update () 
    {
        if (move != ColumnMove.wait)
        {
            // The sign is flipped for the Right side so that forward heads toward z = 0 and back
            // heads away from it on both sides.
            Vector3 temp = new Vector3(0, 0, 1);

            if (move == ColumnMove.forward)
            {
                temp *= 3;
                if (side == ColumnSide.Right)
                {
                    temp *= -1;
                }
            }
            if (move == ColumnMove.back)
            {
                if (side == ColumnSide.Left)
                {
                    temp *= -1;
                }
            }

            transform.position += temp * Speed * Time.deltaTime;
        }
        switch (move)
        {
            case ColumnMove.forward:
                if ((side == ColumnSide.Left && transform.position.z >= -8)
                    || (side == ColumnSide.Right && transform.position.z <= 8))
                {
                    Sound();
                    move = ColumnMove.back;
                }
                break;
            case ColumnMove.back:
                if ((side == ColumnSide.Left && transform.position.z <= -21)
                    || (side == ColumnSide.Right && transform.position.z >= 21))
                {
                    waitTime = 0;
                    move = ColumnMove.wait;
                }
                break;
            case ColumnMove.wait:
                waitTime += Time.deltaTime;
                // While stop is set, the column stays in wait however long the pause lasts.
                if (waitTime >= 0.75f && !stop)
                {
                    move = ColumnMove.forward;
                }
                break;
        }
	}
    void Sound()
    {
        // The sound plays only while the Column01 child is visible to some camera.
        if (render.isVisible)
        {
            GlobalData.MySoundLogic.Column.Play();
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("DefLine"))
        {
            stop = true;
            if (move == ColumnMove.forward)
            {
                Sound();
                move = ColumnMove.back;
            }
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("DefLine"))
        {
            stop = false;
        }
    }
}
