/*
 * Shows or hides four optional arrow sprites that mark the directions a scroll view can still be
 * dragged. Start hides every arrow, fills unset references from this object and its children, and
 * hooks the scroll view's drag-start and stop callbacks and the helper's grid-reset event. After
 * each grid reset, InitArrowSet sets the arrows once from the content size and pivot. From drag
 * start until the view stops moving, LateUpdate re-checks every frame against the panel's clip
 * bounds.
 */
using UnityEngine;

public class UIDragScrollEndIndicator : MonoBehaviour
{
    public UISprite topArrow;
    public UISprite bottomArrow;
    public UISprite leftArrow;
    public UISprite rightArrow;

    UIScrollView scrollView;
    UIPanel mPanel;
    UIDragScrollHelper mScrollHelper;
    UIGrid mGrid;

    void Start() {
        if (topArrow != null)
            topArrow.enabled = false;
        if (bottomArrow != null)
            bottomArrow.enabled = false;
        if (leftArrow != null)
            leftArrow.enabled = false;
        if (rightArrow != null)
            rightArrow.enabled = false;

        if (scrollView == null)
            scrollView = GetComponent<UIScrollView>();
        if (mPanel == null)
            mPanel = GetComponent<UIPanel>();
        if (mScrollHelper == null)
            mScrollHelper = GetComponentInChildren<UIDragScrollHelper>();
        if (mGrid == null)
            mGrid = GetComponentInChildren<UIGrid>();

        // 若要在飘至定住之故后隐藏箭头，所设置的方法:
        if (scrollView != null) {
            // Plain assignment replaces any handler already on these callbacks rather than adding
            // to it.
            scrollView.onDragStarted = OnDragStarted;
            scrollView.onStoppedMoving = OnStoppedMoving;
        }

        if (scrollView != null && mScrollHelper != null) {
            // Subscribes only when both the scroll view and helper were found, so without them the
            // arrows stay hidden after Start.
            mScrollHelper.OnResetGrid += InitArrowSet;
        }
    }

    /// <summary>
    /// Set by OnDragStarted and cleared by OnStoppedMoving; while false, LateUpdate skips the
    /// bounds check.
    /// </summary>
    bool IsCheckBound = false;
    void OnDragStarted() {
        IsCheckBound = true;
    }
    void OnStoppedMoving() {
        IsCheckBound = false;
    }

    // Update is called once per frame
    void LateUpdate() {
        if (IsCheckBound == false)
            return;

        // The scroll view's movement flags limit which arrow pairs the check may change.
        RestrictWithinBounds(scrollView.canMoveHorizontally, scrollView.canMoveVertically);
    }

    // 在重置网格后一次性设置箭头
    void InitArrowSet() {
        bool horizontal = scrollView.canMoveHorizontally;
        bool vertical = scrollView.canMoveVertically;

        if (horizontal == true) {
            if (leftArrow != null) {
                leftArrow.enabled = true;
            }
            if (rightArrow != null) {
                rightArrow.enabled = true;
            }

            // Content shorter than the panel has nothing to scroll to; for example 5 children at
            // cellWidth 100 give 500, under a 600 wide panel, so both side arrows are hidden.
            if (mGrid.GetChildList().Count * mGrid.cellWidth < mPanel.width) {
                if (leftArrow != null)
                    leftArrow.enabled = false;
                if (rightArrow != null)
                    rightArrow.enabled = false;
            }
        }

        if (vertical == true) {
            if (topArrow != null) {
                topArrow.enabled = true;
            }
            if (bottomArrow != null) {
                bottomArrow.enabled = true;
            }

            if (mGrid.GetChildList().Count * mGrid.cellHeight < mPanel.height) {
                if (topArrow != null)
                    topArrow.enabled = false;
                if (bottomArrow != null)
                    bottomArrow.enabled = false;
            }
        }

        // The arrow on the pivot's side is hidden; corner and centre pivots leave the arrows as
        // set above.
        switch (scrollView.contentPivot) {
            case UIWidget.Pivot.Left:
                if (leftArrow != null) {
                    leftArrow.enabled = false;
                }
                break;
            case UIWidget.Pivot.Right:
                if (rightArrow != null) {
                    rightArrow.enabled = false;
                }
                break;
            case UIWidget.Pivot.Bottom:
                if (bottomArrow != null) {
                    bottomArrow.enabled = false;
                }
                break;
            case UIWidget.Pivot.Top:
                if (topArrow != null) {
                    topArrow.enabled = false;
                }
                break;
        }
    }

    void RestrictWithinBounds(bool horizontal, bool vertical) {
        Bounds b = scrollView.bounds;
        // The offset is the shift needed to bring the content bounds back inside the panel's clip
        // area, so a nonzero axis means content reaches past that edge.
        Vector3 constraint = mPanel.CalculateConstrainOffset(b.min, b.max);

        if (!horizontal)
            constraint.x = 0f;
        if (!vertical)
            constraint.y = 0f;

        // Small offsets are ignored: x of -5 gives sqrMagnitude 25 and hides the left arrow, while
        // a value between 0 and 0.1 leaves every arrow unchanged.
        if (constraint.sqrMagnitude > 0.1f) {
            if (horizontal == true && constraint.x < 0f) {
                if (leftArrow != null) {
                    leftArrow.enabled = false;
                }
            } else if (horizontal == true && constraint.x > 0f) {
                if (rightArrow != null) {
                    rightArrow.enabled = false;
                }
            }

            if (vertical == true && constraint.y < 0f) {
                if (bottomArrow != null) {
                    bottomArrow.enabled = false;
                }
            } else if (vertical == true && constraint.y > 0f) {
                if (topArrow != null) {
                    topArrow.enabled = false;
                }
            }
        } else if (constraint.sqrMagnitude == 0f) {
            // An exact zero offset means the content sits within bounds, so every arrow on a
            // movable axis is shown again.
            if (horizontal == true && leftArrow != null) {
                leftArrow.enabled = true;
            }
            if (horizontal == true && rightArrow != null) {
                rightArrow.enabled = true;
            }

            if (vertical == true && topArrow != null) {
                topArrow.enabled = true;
            }
            if (vertical == true && bottomArrow != null) {
                bottomArrow.enabled = true;
            }
        }
    }
}
