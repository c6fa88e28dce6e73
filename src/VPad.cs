/*
 * On-screen joystick built on a tk2d UI item. While a touch is held and input is accepted, Update
 * maps the touch into the pad's bounds. It normalises the touch to -1..1 per axis, damps the minor
 * axis near the edges, and sets four direction flags past a dead zone. GetPosition returns a
 * smoothed copy that moves toward the raw value. forceInput can move the handle for display only
 * while acceptInput is false, and forceReset turns input back on.
 */
using UnityEngine;

public class VPad : tk2dUIBaseItemControl {
	public Transform handle;
	public bool invertX;
	public bool invertY;
    public bool enableX = true;
    public bool resetPos = true;
    public bool acceptInput = true;

	/// <summary>
	/// Raw normalised deflection for this frame; returnPosition is the smoothed value that callers
	/// read.
	/// </summary>
	Vector2 position = Vector2.zero;
	Vector2 returnPosition = Vector2.zero;

	float deadZone = 0.25f; //How far does the handler has to be pulled to register as active on the respective direction.

	bool isTouching = false;

	private bool isRight = false;
	private bool isLeft = false;
	private bool isDown = false;
	private bool isUp = false;
	
	/// <summary>
	/// Handlers are added on enable and removed on disable, so a disabled pad gets no touch events.
	/// </summary>
	void OnEnable() {
		if (uiItem) { 
			uiItem.OnDown += ButtonDown;
			uiItem.OnRelease += ButtonRelease;
		}
	}
	
	void OnDisable() {
		if (uiItem) {
			uiItem.OnDown -= ButtonDown;
			uiItem.OnRelease -= ButtonRelease;
		}
	}

	public void ButtonDown() {
		isTouching = true;
	}

	public void ButtonRelease() {
		Reset();
	}

	public Vector2 GetPosition()
	{
		return returnPosition;
	}
	
	public bool GetRight()
	{
		return isRight;
	}
	
	public bool GetLeft()
	{
		return isLeft;
	}
	
	public bool GetDown()
	{
		return isDown;
	}
	
	public bool GetUp()
	{
		return isUp;
	}

	public bool IsTouching()
	{
		return isTouching;
	}

	private void Reset()
	{
		isTouching = false;
        // With resetPos off, releasing only ends the touch: the handle, position and direction
        // flags keep their last values.
        if (resetPos)
        {
            if (handle) {
                // The resting handle sits at the centre of the pad's rendered bounds, moved one
                // unit toward the camera, matching the z of -1 used while dragging.
                handle.localPosition = transform.InverseTransformPoint(this.renderer.bounds.center) + Vector3.back;
            }
            returnPosition = position = Vector2.zero;
            isUp = false;
            isDown = false;
            isRight = false;
            isLeft = false;
        }
	}

    /// <summary>
    /// Unlike Reset, this ignores resetPos and also turns acceptInput back on.
    /// </summary>
    public void forceReset()
    {
        isTouching = false;
        acceptInput = true;
        if (handle)
        {
            handle.localPosition = transform.InverseTransformPoint(this.renderer.bounds.center) + Vector3.back;
        }
        returnPosition = position = Vector2.zero;
        isUp = false;
        isDown = false;
        isRight = false;
        isLeft = false;
    }

    /// <summary>
    /// Only moves the handle's picture and only when live input is off. The position and flags are
    /// not changed, so this is display only. Lerping by deltaTime eases the handle toward the
    /// target instead of jumping.
    /// </summary>
    public void forceInput(float x, float y)
    {
        if (!acceptInput)
        {
            if (handle)
            {
                Vector3 endPos = new Vector3(x * renderer.bounds.size.x / 2, y * renderer.bounds.size.y / 2, -1);
                handle.localPosition = Vector3.Lerp(handle.localPosition, endPos, Time.deltaTime);
            }
        }
    }

	public void Update()
	{
        if (acceptInput)
        {
            if (isTouching)
            {
                if (tk2dUIManager.Instance != null)
                {
                    Camera _uiCamera = tk2dUIManager.Instance.GetUICameraForControl(gameObject);
                    // The touch's screen point goes through the UI camera into world space, then
                    // into the pad's local space.
                    Vector3 ipos = transform.InverseTransformPoint(_uiCamera.ScreenToWorldPoint(uiItem.Touch.position));
                    ipos.z = -1;

                    Vector3 min = transform.InverseTransformPoint(this.renderer.bounds.min);
                    Vector3 max = transform.InverseTransformPoint(this.renderer.bounds.max);
                    // With enableX off the pad works as a vertical slider: x is pinned at 0, so
                    // left and right never fire.
                    if (enableX)
                    {
                        ipos.x = Mathf.Clamp(ipos.x, min.x, max.x);
                    }
                    else
                    {
                        ipos.x = 0;
                    }
                
                    ipos.y = Mathf.Clamp(ipos.y, min.y, max.y);

                    // Divides by half the rendered width, so a touch three quarters of the way
                    // from the centre to the right edge gives x = 0.75.
                    position.x = Mathf.Clamp(ipos.x / (this.renderer.bounds.size.x / 2), -1, 1);
                    position.y = Mathf.Clamp(ipos.y / (this.renderer.bounds.size.y / 2), -1, 1);

                    // The y test runs first. At (0.9, 0.9) x drops to 0.09, so the x test then
                    // fails and the stick reads almost straight up.
                    if (Mathf.Abs(position.y) > 0.85f)
                    {
                        position.x *= 0.1f;
                    }
                    if (Mathf.Abs(position.x) > 0.85f)
                    {
                        position.y *= 0.1f;
                    }

                    if (handle)
                    {
                        // The handle follows the clamped touch before any inversion, so inverting
                        // only flips the values reported to callers.
                        handle.localPosition = ipos;
                    }

                    if (invertX)
                    {
                        position.x = -position.x;
                    }
                    if (invertY)
                    {
                        position.y = -position.y;
                    }

                    // The dead zone is 0.25, so x = 0.3 sets isRight and x = 0.2 sets neither
                    // horizontal flag.
                    if (position.x > deadZone)
                    {
                        isRight = true;
                    }
                    else
                    {
                        isRight = false;
                    }
                    if (position.x < -deadZone)
                    {
                        isLeft = true;
                    }
                    else
                    {
                        isLeft = false;
                    }
                    if (position.y > deadZone)
                    {
                        isUp = true;
                    }
                    else
                    {
                        isUp = false;
                    }
                    if (position.y < -deadZone)
                    {
                        isDown = true;
                    }
                    else
                    {
                        isDown = false;
                    }

                    // The smoothed value moves at most 2 units a second, so going from centre to
                    // full deflection takes half a second.
                    returnPosition = Vector2.MoveTowards(returnPosition, position, Time.deltaTime * 2);
                }
                else
                {
                    Reset();
                }
            }
            else
            {
                Reset();
            }
        }
        
	}
}
