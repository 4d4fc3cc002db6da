/*
 * Lays out this object's direct children on a grid of cellWidth by cellHeight cells, centred on
 * the local origin. Reposition gathers the children, then Create places them. When maxPerLine is
 * above zero, children fill successive rows of that many. Each row starts at x = 0 and alternates
 * 0, -w, +w, -2w, +2w, with rows stepping down by cellHeight. When maxPerLine is zero, every child
 * sits on one row spread evenly around the centre. startingPoint and yPos carry the next child
 * index and row number across Create calls. A call made before Start only sets repositionNow, so
 * the layout runs on the next Update.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[ExecuteInEditMode]
public class UICenterableGrid : MonoBehaviour
{
    /// Maximum children per line.
    /// If the arrangement is horizontal, this denotes the number of columns.
    /// If the arrangement is vertical, this stands for the number of rows.
    public int maxPerLine = 0;

    /// Size of the cell.
    public float cellWidth = 200f;
    public float cellHeight = 200f;

    /// Whether inactive children will be discarded from the list.
    /// Turn this off if you want children to dynamically activate and deactivate.
    public bool hideInactive = true;

    /// <summary>
    /// Setting this, from the inspector or through an early Reposition call, makes the next Update
    /// clear it and run Reposition.
    /// </summary>
    public bool repositionNow = false;
    private List<GameObject> children = new List<GameObject>();

    private bool mStarted = false;
    /// <summary>
    /// Index in children of the next child to place; Create advances it and Reposition resets it to
    /// 0.
    /// </summary>
    private int startingPoint;
    /// <summary>
    /// Current row number, raised by one each time a row-mode Create call finishes its full row.
    /// </summary>
    private int yPos;

    void Start ()
    {
        mStarted = true;
        Reposition();
    }

    void Update ()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    public void Reposition()
    {
        GrabObjects();

        if (!mStarted)
        {
            repositionNow = true;
            return;
        }

        startingPoint = 0;
        yPos = 0;

        // A negative maxPerLine fails this test and reaches Create with every child, where it
        // takes the row branch and lays all of them out as a single row.
        if(maxPerLine > 0)
        {
            // Breaks it up into subsets of string-based list defined by maxPerLine
            for(int i=0; i<children.Count; i++)
            {
                // The loop runs once per child but each Create call consumes up to maxPerLine
                // children, so later passes are skipped here; e.g. 5 children with maxPerLine 2
                // give rows [0,1], [2,3], [4] at y = 0, -h, -2h.
                if(startingPoint<children.Count)
                {
                    Create(maxPerLine, yPos);    
                }
            }
        }
        else
        {
            Create(children.Count, 0);
        }

    }

    void Create(int count, int y)
    {
        int isX = 1;
        int startingX = 0;

        if(maxPerLine == 0)
        {
            // Even count: half-cell offsets keep the layout symmetric, e.g. 4 children land at x =
            // +w/2, -w/2, +3w/2, -3w/2, all at y = 0.
            if(count%2==0) // "is Even"
            {
                startingX = 1;

                for (int i = 0; i < count; ++i)
                {
                    Transform t = children[i].transform;
                    isX = (i%2==0) ? 1: -1;
                    float z = t.localPosition.z;
                    t.localPosition = new Vector3(cellWidth/2 * startingX * isX, -cellHeight * y * isX, z);
                    
                    if(isX==-1)
                    {
                        startingX+=2;
                    }
                }
            }
            else // "is Odd"
            {                 
                // Odd count: the first child sits at x = 0 and the rest alternate -w, +w, -2w,
                // +2w, so 3 children span -w to +w.
                for (int i = 0; i < count; ++i)
                {
                    Transform t = children[i].transform;
                    isX = (i%2==0) ? 1: -1;
                    float z = t.localPosition.z;
                    t.localPosition = new Vector3(cellWidth * startingX * isX, -cellHeight * y * isX, z);

                    if(i%2==0)
                    {
                        startingX++;
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < count; ++i)
            {
                if(startingPoint>=children.Count)
                {
                    return;
                }
                
                Transform t = children[startingPoint].transform;
                float z = t.localPosition.z;
                // Alternation uses the row-local i while children are taken at startingPoint, so
                // each row restarts at the centre.
                isX = (i%2==0) ? 1: -1;
                t.localPosition = new Vector3(cellWidth * startingX * isX, -cellHeight * y, z);
                
                if(i%2==0)
                {
                    startingX++;
                }
                
                startingPoint++;
            }
            yPos++;
        }
    }

    private void GrabObjects()
    {
        children.Clear();
        if (transform.childCount > 0)
        {
            for (int i=0; i<transform.childCount; i++)
            {
                Transform t = transform.GetChild(i);
                // activeSelf checks only the child's own flag, not whether a parent is inactive.
                if (hideInactive)
                {
                    if(t.gameObject.activeSelf)
                    {
                        children.Add(t.gameObject);
                    }
                   else
                   {
                       continue;
                   }
                }
                else
                {
                    children.Add(transform.GetChild(i).gameObject);
                }
            }
        }
    }
}
