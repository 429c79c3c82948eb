/*
 * Holds driving input flags as public bools that on-screen controls set and clear through paired
 * On/Off methods, so each control's state lasts from press to release; the flags do nothing by
 * themselves until other code reads them.
 */
using EVP;
using UnityEngine;

public class CanvasController : MonoBehaviour
{
    public bool moveLeft;
    public bool moveRight;
    public bool handBrake;
    public bool moveForward;
    public bool moveBack;
    public bool ignitionKeyPressed;
    public bool m_handbrakeLock;
    public bool canRotate;
    public bool nitro;

    public void MoveLeftOn()
    {
        moveLeft = true;
    }

    public void MoveLeftOff()
    {
        moveLeft = false;
    }

    public void MoveRightOn()
    {
        moveRight = true;
    }

    public void MoveRightOff()
    {
        moveRight = false;
    }

    public void HandBrakeOn()
    {
        handBrake = true;
    }

    public void HandBrakeOff()
    {
        handBrake = false;
        // Releasing the handbrake also clears m_handbrakeLock, which no method here sets.
        m_handbrakeLock = false;
    }

    public void MoveForwardOn()
    {
        moveForward = true;
    }

    public void MoveForwardOff()
    {
        moveForward = false;
    }

    public void MoveBackOn()
    {
        moveBack = true;
    }

    public void MoveBackOff()
    {
        moveBack = false;
    }

    /// <summary>
    /// Only sets ignitionKeyPressed; nothing in this class clears it again.
    /// </summary>
    public void Immobiliser()
    {
        ignitionKeyPressed = true;
    }

    public void CanRotateOn()
    {
        canRotate = true;
    }

    public void CanRotateOff()
    {
        canRotate = false;
    }

    public void NitroOn()
    {
        nitro = true;
    }

    public void NitroOff()
    {
        nitro = false;
    }
}
