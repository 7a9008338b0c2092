/*
 * Snaps a horizontal ScrollRect so that the child nearest this object's position sits under it.
 * OnDrag stops any correction. OnEndDrag picks the nearest child, starts correction through the
 * IsNeatly setter (which computes from, to and time) and reports the index through onDragEnd.
 * LateUpdate moves content toward to. JumpToIndex instead asks LateUpdate to place content
 * instantly on a given child on its next run.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CenterOnChild : MonoBehaviour, IEndDragHandler, IDragHandler
{
    [SerializeField]
    private float correctSpeed;//肉球矫正速度

    /// <summary>
    /// OnEndDrag calls this without a null check, so it must be assigned before any drag ends.
    /// </summary>
    internal GameEvent<int> onDragEnd;//当矫正完成时，会调用该事件

    #region 组件
    private UnityEngine.UI.ScrollRect scrollRect;
    public UnityEngine.UI.ScrollRect ScrollRect
    {
        get
        {
            if (scrollRect == null)//如果组件引用为空
            {
                scrollRect = GetComponent<UnityEngine.UI.ScrollRect>();//通过脚本获取组件
            }
            return scrollRect;
        }
    }
    #endregion

    #region 属性
    private bool isNeatly;//是否矫正完成
    public bool IsNeatly
    {
        get
        {
            return isNeatly;
        }
        set
        {
            isNeatly = value;
            // Setting true clamps nearest to the last child. If no valid index remains (no
            // children, or nearest is -1), content snaps to zero.
            if (isNeatly)//如果得到矫正许可
            {
                from = ScrollRect.content.localPosition;//通过ScrollRect组件的content组件（Tranform组件）获取它当前的位置
                if (nearest > ScrollRect.content.childCount - 1)
                    nearest = ScrollRect.content.childCount - 1;
                if (nearest >= 0)
                {
                    // Content offset that brings the chosen child to this object's position in
                    // viewport space. Only x is kept, so the scroll stays horizontal.
                    to = ScrollRect.viewport.InverseTransformPoint(this.transform.position) - ScrollRect.content.GetChild(nearest).localPosition;
                    to = new Vector3(to.x, 0 ,0 );
                   
                    // Duration is distance divided by speed. For example, 300 units at
                    // correctSpeed 1500 takes 0.2 s.
                    time = Vector3.Distance(from, to) / correctSpeed; 
                }
                else
                {
                    to = Vector3.zero;
                    ScrollRect.content.localPosition = to;
                }
                
            }
        }
    }
    #endregion

    private int nearest;//当前要矫正的目标索引
    [SerializeField]
    private Vector3 from;//矫正时的起点
    [SerializeField]
    private Vector3 to;//矫正时的终点
    private float time;//矫正时间
    private bool haveReset;

    #region MyRegion
    private int jumpTo = -1;
    #endregion

    private void LateUpdate()
    {

        // Runs once after JumpToIndex or re-enable and places the content instantly at jumpTo,
        // when a jump has been asked for.
        if (!haveReset)
        {
            // jumpTo of -1 means no jump was requested. nearest is -1 after JumpToIndex, so a
            // requested jump always applies once.
            if (jumpTo >= 0 && (nearest != jumpTo || jumpTo!=FindPos()))
            {
                to = ScrollRect.viewport.InverseTransformPoint(this.transform.position) - ScrollRect.content.GetChild(jumpTo).localPosition;
                to = new Vector3(to.x, 0, 0);
                from = to;
                ScrollRect.content.localPosition = to;
                nearest = jumpTo;
                time = 0;

            }
            haveReset = true;
        }
        if (IsNeatly)//如果矫正
        {
            if (time > 0)//时间还没到
            {
                float totalTime = Vector3.Distance(from, to) / correctSpeed;
                // The interpolation factor rises from 0 to 1 as time runs out. With totalTime 0.2
                // and 0.05 left, content is 75% of the way to to.
                ScrollRect.content.localPosition = Vector3.Lerp(from, to, 1 - time / totalTime);//插值之后给content
                time -= Time.deltaTime;//时间减去deltaTime
                if (time <= 0)//到时间
                {
                    ScrollRect.content.localPosition = to;//位置强制为目标位置
                }
            } // 置顶表示每次都会根据 from和to重新赋值局部位置
            ScrollRect.content.localPosition = to;
        }
    }

    #region 拖拽回调
    public void OnDrag(PointerEventData eventData)
    {
        IsNeatly = false;//不矫正
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // FindPos returns -1 when content has no children. The IsNeatly setter then snaps content
        // to zero.
        nearest = FindPos();
        IsNeatly = true;//开始矫正
        onDragEnd(nearest);//调用结束事件
    }
    #endregion

    /// <summary>
    /// Linear scan by world distance. Because the comparison is a strict less-than, ties keep the
    /// lower index.
    /// </summary>
    private int FindPos()
    {

        int pos = -1;//索引
        float distance = float.MaxValue;//距离，设置一个超级大的数
        for (int i = 0; i < ScrollRect.content.childCount; i++)//遍历ScrollRect组件的子肉球个数
        {
            float currDis = Vector3.Distance(ScrollRect.content.GetChild(i).position, this.transform.position);//得到每个肉球相对于容器中心的距离
            if (currDis < distance)//如果当前距离小于最小值
            {
                pos = i;//赋值索引
                distance = currDis;//赋值最小值
            }
        }
        return pos;//返回索引
    }
    /// <summary>
    /// Content is zeroed first, and haveReset is cleared so the next LateUpdate performs the jump.
    /// IsNeatly is left false, so no eased correction runs until the next drag ends.
    /// </summary>
    public void JumpToIndex(int index)
    {
        ScrollRect.content.localPosition = Vector3.zero;
        jumpTo = index;
        nearest = -1;
        haveReset=false;
        IsNeatly = false;
    }
    /// <summary>
    /// Re-arms the one-time placement, so a pending jumpTo is applied again when the object is
    /// re-enabled.
    /// </summary>
    private void OnDisable()
    {
        haveReset = false;
    }
}
