/*
 * Makes a line trail the mouse cursor: a coroutine started in Start shifts each LineRenderer point
 * one slot toward the front every frame and puts the cursor in the last slot. The line therefore
 * traces the cursor's recent path, one point per frame, on the z = 0 plane.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class LineRendererFollowMouse : MonoBehaviour {

    [SerializeField] LineRenderer LineRenderer;

    Color ColorStart = Color.white;    
    Color ColorEnd = Color.white;

    void Start() {

        StartCoroutine(MathLine());
    }

    IEnumerator MathLine() {

        // It waits while the reported mouse position is still (0, 0, 0), then collapses every
        // point onto the cursor so the trail starts from a single spot.
        while (Input.mousePosition == Vector3.zero) {

            yield return null;
        }
        SetMousePosInAllPos();

        while (true) {

            // A left click collapses the line onto the cursor, so no segment joins the old path to
            // the new spot.
            if (Input.GetMouseButtonDown(0)) {

                SetMousePosInAllPos();
            }

            MovePos();

            yield return null;
        }
    }

    void SetMousePosInAllPos() {

        for (int i = 0; i < LineRenderer.positionCount; i++) {

            var temp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            temp.z = 0;

            LineRenderer.SetPosition(i, temp);
        }
    }

    void MovePos() {

        for (int i = 0; i < LineRenderer.positionCount - 1; i++) {

            Vector3 temp = LineRenderer.GetPosition(i + 1);
            temp.z = 0;
            LineRenderer.SetPosition(i, temp);
        }


        var mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        mousePos.z = 0;
        LineRenderer.SetPosition(LineRenderer.positionCount - 1, mousePos);
    }

    void SetRandomColor() {

        // The previous end color becomes the new start color, so the gradient's start carries on
        // from the last end.
        ColorStart = ColorEnd;

        ColorEnd = new Color(UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f));

        LineRenderer.startColor = ColorStart;
        LineRenderer.endColor = ColorEnd;
    }
}
