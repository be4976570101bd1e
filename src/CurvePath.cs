/*
 * Bends the road shaders by easing a 2D offset toward a target each frame and writing it to the
 * "_NearCurve" vector of every material in Mats. A coroutine, started the first time the game
 * state is Running, picks a new direction every 8 to 14 seconds. Update reads that direction and
 * moves each axis of the offset by at most 25 units per second. All easing pauses while the state
 * is Dead.
 */
using System;
using UnityEngine;

public class CurvePath : MonoBehaviour
{
    /// <summary>
    /// Last value rolled by GetRandomNumber, so two rolls in a row always differ.
    /// </summary>
    private int PreviousVal;
    public CurveDir _curveDir;
    /// <summary>
    /// Set once and never cleared, so MakePathCurve is started at most once per component and is
    /// not restarted after it exits because the state left Running.
    /// </summary>
    private bool coroutineStarted;
    private float startDistance;
    /// <summary>
    /// x carries left/right bend (positive for Left, negative for Right), y carries up/down bend.
    /// </summary>
    private Vector2 Offset = Vector2.zero;
    public Material[] Mats;
    private MainScript mainScript;

    private void Start()
    {
        this.startDistance = 104f;
        this.mainScript = base.gameObject.GetComponent<MainScript>();
        // Pushes the zero offset so every material starts with no bend.
        foreach (Material material in this.Mats)
        {
            material.SetVector("_NearCurve", this.Offset);
        }
    }

    /// <summary>
    /// Returns 0 to 5 (integer Range excludes the maximum), rerolling until it differs from the
    /// previous result.
    /// </summary>
    private int GetRandomNumber()
    {
        int num = UnityEngine.Random.Range(0, 6);
        while (num == this.PreviousVal)
        {
            num = UnityEngine.Random.Range(0, 6);
        }
        this.PreviousVal = num;
        return num;
    }

    private System.Collections.IEnumerator MakePathCurve()
    {
        while (this.mainScript.gamestate == GameState.Running)
        {
            // Integer Range gives a whole-number wait of 8 to 14 seconds.
            yield return new WaitForSeconds(UnityEngine.Random.Range(8, 15));
            int Rand = this.GetRandomNumber();
            // A roll of 0 matches no case, so the current direction is kept for another interval.
            switch (Rand)
            {
                case 1:
                    this._curveDir = CurveDir.Left;
                    break;

                case 2:
                    this._curveDir = CurveDir.Straight;
                    break;

                case 3:
                    this._curveDir = CurveDir.Right;
                    break;

                case 4:
                    this._curveDir = CurveDir.Up;
                    break;

                case 5:
                    this._curveDir = CurveDir.Down;
                    break;
            }
        }
    }

    private void Update()
    {
        if ((this.mainScript.gamestate == GameState.Running) && !this.coroutineStarted)
        {
            this.coroutineStarted = true;
            base.StartCoroutine(this.MakePathCurve());
        }
        if (this.mainScript.gamestate != GameState.Dead)
        {
            if (this._curveDir == CurveDir.Left)
            {
                this.Offset.y = Mathf.MoveTowards(this.Offset.y, 0f, Time.deltaTime * 25f);
                // The target is re-rolled every frame between 100 and 149, so x climbs at 25 per
                // second until it nears 100 and then jitters inside that band; at 60 fps one step
                // is about 0.42.
                this.Offset.x = Mathf.MoveTowards(this.Offset.x, UnityEngine.Random.Range(100, 150), Time.deltaTime * 25f);
                foreach (Material material in this.Mats)
                {
                    material.SetVector("_NearCurve", this.Offset);
                }
            }
            else if (this._curveDir == CurveDir.Right)
            {
                this.Offset.y = Mathf.MoveTowards(this.Offset.y, 0f, Time.deltaTime * 25f);
                this.Offset.x = Mathf.MoveTowards(this.Offset.x, -1 * UnityEngine.Random.Range(100, 150), Time.deltaTime * 25f);
                foreach (Material material in this.Mats)
                {
                    material.SetVector("_NearCurve", this.Offset);
                }
            }
            else if (this._curveDir == CurveDir.Straight)
            {
                this.Offset.y = Mathf.MoveTowards(this.Offset.y, 0f, Time.deltaTime * 25f);
                this.Offset.x = Mathf.MoveTowards(this.Offset.x, 0f, Time.deltaTime * 25f);
                foreach (Material material in this.Mats)
                {
                    material.SetVector("_NearCurve", this.Offset);
                }
            }
            else if (this._curveDir == CurveDir.Down)
            {
                // Up and Down change only y, so x keeps whatever bend it last reached.
                this.Offset.y = Mathf.MoveTowards(this.Offset.y, -1 * UnityEngine.Random.Range(90, 113), Time.deltaTime * 25f);
                foreach (Material material in this.Mats)
                {
                    material.SetVector("_NearCurve", this.Offset);
                }
            }
            else if (this._curveDir == CurveDir.Up)
            {
                this.Offset.y = Mathf.MoveTowards(this.Offset.y, UnityEngine.Random.Range(90, 113), Time.deltaTime * 25f);
                foreach (Material material in this.Mats)
                {
                    material.SetVector("_NearCurve", this.Offset);
                }
            }
        }
    }
}
