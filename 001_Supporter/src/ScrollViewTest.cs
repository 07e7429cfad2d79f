/*
 * A UIScrollView subclass whose MoveRelative and SetDragAmount overrides only log their arguments
 * and do not call the base versions.
 */
using UnityEngine;

public class ScrollViewTest : UIScrollView
{
    public UIScrollView view;

    private void Start ()
    {
	}

    void Movement()
    {
        Debug.Log("Mooooove");
    }

    private void Update ()
    {
	}

    public override void MoveRelative(Vector3 relative)
    {
        Debug.Log("relative : " + relative);
    }

    public override void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        Debug.Log("SetDragAmount : " + x + " y : " + y + " is : " + updateScrollbars.ToString());
    }

}
