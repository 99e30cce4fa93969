using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 该类用于添加在带有滚动条的UI上，在该类中编写的代码包含了在动态生成UI前的一些必须设置的操作
/// </summary>
public class UIDragScrollHelper : MonoBehaviour
{
    /// <summary>
    /// 承载的子物体，可以自己随机在已知的子UI中决定。
    /// </summary>
    public GameObject childItem;

    /// <summary>
    /// 网格.
    /// </summary>
    public UIGrid grid;

    /// <summary>
    /// 为了之后方便移除WrapContent组件所以把该组件保存一下.
    /// </summary>
    UIWrapContent wrapContent;
    /// <summary>
    /// 在生成过程中为了减少引用所以保留了该信息.
    /// </summary>
    Transform parentTransform;
    /// <summary>
    /// 把带有UIPanel的组件记载到该域变量中，减少过程调用次数，提高效率.
    /// </summary>
    UIPanel parentUIPanel;
    /// <summary>
    /// 带有scorllView的组件记载到该域变量中，减少过程调用次数，提高效率.
    /// </summary>
    UIScrollView parentScrollView;
    /// <summary>
    ///父物体相对与初始时候窗口的位置偏移量.
    /// </summary>
    Vector3 initParentTransformPosition;
    /// <summary>
    /// UIpanel相对窗口的偏移量，因为拖拽操作是对panel进行移动.
    /// </summary>
    Vector2 initParentUIPanelOffset;

    /// <summary>
    /// 重置时是否回到起始位置.
    /// </summary>
    public bool autoRepositionToBegin = true;

    /// <summary>
    /// 子物体的池.
    /// </summary>
    List<GameObject> itemList = new List<GameObject>();
    /// <summary>
    ///实际要显示的item.
    /// </summary>
    List<GameObject> realItemList = new List<GameObject>();

    /// <summary>
    ///预先要生成的item数量.
    /// </summary>
    public int prepareItemCount = 10;

    /// <summary>
    /// 自身transform的缓存.
    /// </summary>
    Transform _transform;


    #region 新增事件用于通知外部调用
    /// <summary>
    /// Raised near the end of ResetGrid, after items are filled and before the panel refresh.
    /// </summary>
    public event OnResetGridDelegate OnResetGrid;
    #endregion


    #region 核心逻辑
    /// <summary>
    /// Builds the pool once: prepareItemCount inactive clones of childItem under this transform.
    /// Without childItem it returns before anything else is set up.
    /// </summary>
    void Awake() {
        _transform = transform;
        parentTransform = _transform.parent;
        if (childItem == null) {
            Debug.LogError("childItem is null");
            return;
        }

        if (grid == null)
            grid = GetComponent<UIGrid>();
        if (parentUIPanel == null)
            parentUIPanel = GetComponentInParent<UIPanel>();
        if (parentScrollView == null)
            parentScrollView = GetComponentInParent<UIScrollView>();

        // Start pose captured before any scrolling; ResetGrid restores it and GoTarget measures
        // from it.
        initParentTransformPosition = parentTransform.localPosition;
        initParentUIPanelOffset = parentUIPanel.clipOffset;

        for (int i = 0; i < prepareItemCount; ++i) {
            GameObject item = Instantiate(childItem) as GameObject;                        
            item.transform.parent = _transform;
            item.transform.localScale = Vector3.one;
            item.SetActive(false);
            itemList.Add(item);
        }

        grid.keepWithinPanel = false;
    }

    public delegate void OnResetGridDelegate();

    /// <summary>
    /// 重新生成grid主要是为了动态生成并刷新UIGrid里的信息。当子物体数量超过预先生成的数量时，添加UIWrapContent循环复用子物体.
    /// </summary>
    /// <param name="childCount">child count.</param>
    /// <param name="itemDelegate">Item delegate.</param>
    public void ResetGrid(int childCount, UIWrapContent.OnInitializeItem itemDelegate) {
        // The previous wrap component and the panel's clip-move callback are dropped so the old
        // recycling stops.
        if (wrapContent != null) {
            if (parentScrollView != null)
                parentScrollView.GetComponent<UIPanel>().onClipMove = null;
            Destroy(wrapContent);
        }

        realItemList.Clear();        

        if (autoRepositionToBegin) {            
            parentTransform.localPosition = initParentTransformPosition;        
            parentUIPanel.clipOffset = initParentUIPanelOffset;

        }

        // The first childCount pool items are laid out in a line from the origin; the rest are
        // hidden and moved to the parent so the grid no longer counts them. Example: cell size 100
        // puts item 3 at x 300, or at y -300 when vertical.
        for (int i = 0; i < itemList.Count; ++i) {
            if (i < childCount) {                
                realItemList.Add(itemList[i]);
                itemList[i].SetActive(true);
                itemList[i].transform.parent = _transform;
                Vector3 offset = Vector3.zero;
                if (grid.arrangement == UIGrid.Arrangement.Horizontal) {
                    offset.x = i * grid.cellWidth;
                } else if (grid.arrangement == UIGrid.Arrangement.Vertical) {
                    offset.y = i * -grid.cellHeight;
                }
                itemList[i].transform.localPosition = offset;
                itemList[i].transform.localScale = Vector3.one;
            } else {
                itemList[i].SetActive(false);
                itemList[i].transform.parent = _transform.parent;
            }
        }

        grid.Reposition();
        grid.repositionNow = true;

        // More entries than pooled items: the pool covers the first rows and UIWrapContent
        // recycles them. Real indices are passed negated (0, -1, -2...), so minIndex for 25
        // entries is -24; a horizontal wrap counts up instead, from 0 to 24.
        if (childCount > prepareItemCount) {
            for (int i = 0; i < prepareItemCount; ++i) {
                itemDelegate(realItemList[i], -1, -i);
            }

            wrapContent = gameObject.AddComponent<UIWrapContent>();
            if (grid.arrangement == UIGrid.Arrangement.Horizontal) {
                // Truncated to int, so a cell of 80.5 gives 80.
                wrapContent.itemSize = (int)grid.cellWidth;
                wrapContent.maxIndex = childCount - 1;
            } else if (grid.arrangement == UIGrid.Arrangement.Vertical) {
                wrapContent.itemSize = (int)grid.cellHeight;
            }
            wrapContent.onInitializeItem = itemDelegate;
            wrapContent.minIndex = grid.arrangement == UIGrid.Arrangement.Horizontal ? 0 : -childCount + 1;
        } else {
            // Bounded by both counts, so a zero or negative childCount calls nothing.
            for (int i = 0; i < childCount && i < realItemList.Count; ++i) {
                itemDelegate(realItemList[i], -1, -i);
            }
        }

        // 通知外部调用
        if (OnResetGrid != null)
            OnResetGrid();

        if (parentUIPanel != null) {
            parentUIPanel.Refresh();
        }
        if (parentScrollView != null) {
            parentScrollView.ResetPosition();
        }

        if (autoRepositionToBegin) {
            parentScrollView.Drag();
        }
    }

    Vector3 newParentTransformPosition;
    Vector2 newParentPanelUIOffset;

    /// <summary>
    /// Sets the end pose relative to the start pose, then animates. Example, horizontal view 550,
    /// cell 100: half-offset 225, 5 whole cells, remainder 50; target 9 moves (9+1-5)*100 - 50 +
    /// 225 = 675. The move never drops below the half-offset, so early targets all land at 225.
    /// Other arrangements keep the last computed pose.
    /// </summary>
    public void GoTarget(int targetIndex) {
        if (grid.arrangement == UIGrid.Arrangement.Horizontal) {
            float viewSize = parentUIPanel.GetViewSize().x;
            float cellSize = grid.cellWidth;
            float dragSize = viewSize * 0.5f - cellSize * 0.5f;
            int viewCount = (int)(viewSize / cellSize);
            int dragCount = (int)(viewSize % cellSize);
            float movePosition = (targetIndex + 1 - viewCount) * cellSize - dragCount + dragSize;
            if (movePosition < dragSize) {
                movePosition = dragSize;
            }

            newParentTransformPosition = initParentTransformPosition;
            newParentTransformPosition.x -= movePosition;
            newParentPanelUIOffset = initParentUIPanelOffset;
            newParentPanelUIOffset.x += movePosition;
        } else if (grid.arrangement == UIGrid.Arrangement.Vertical) {
            float viewSize = parentUIPanel.GetViewSize().y;
            float cellSize = grid.cellHeight;
            float dragSize = viewSize*0.5f - cellSize * 0.5f;
            int viewCount = (int)(viewSize / cellSize);
            int dragCount = (int)(viewSize % cellSize);
            float movePosition = (targetIndex + 1 - viewCount) * cellSize - dragCount + dragSize;
            if (movePosition < dragSize)
            {
                movePosition = dragSize;
            }

            // Vertical lists grow downward, so the signs are the reverse of the horizontal case.
            newParentTransformPosition = initParentTransformPosition;
            newParentTransformPosition.y += movePosition;
            newParentPanelUIOffset = initParentUIPanelOffset;
            newParentPanelUIOffset.y -= movePosition;
        }

        StartCoroutine(GoTargetAnim());
    }

    /// <summary>
    /// Input is blocked only during the 0.2 s wait and released once the spring starts. An existing
    /// SpringPanel is reused.
    /// </summary>
    IEnumerator GoTargetAnim() {
        MonoSingleton<PopupManager>.instance.EnableInputBlock();
        yield return new WaitForSeconds(0.2f);

        SpringPanel sp = NGUITools.AddMissingComponent<SpringPanel>(parentUIPanel.gameObject);
        // The spring moves the panel to this position and shifts its clip offset by the opposite.
        sp.target = newParentTransformPosition;
        sp.strength = 8;
        sp.enabled = true;

        MonoSingleton<PopupManager>.instance.DisableInputBlock();
    }
    #endregion
}
