/*
 * Builds the payline graphics for the current slot machine and controls how they are shown.
 * CreateLinePoints lays out a grid of point transforms from ReelsManager symbol positions. The
 * grid has an extra column before the first reel and after the last. Init then creates one
 * LineMaker per line, threaded through the point for that line's row on each reel, and sets
 * isReady. Previews fade lines in or out, while winning lines are all shown first. After
 * lineFlashingCycleDelay, Update hides them and cycles through them one at a time, posting a
 * notification on each change.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class LinesManager : MonoSingleton<LinesManager> {
    #region - Private variables -
    private SlotsEngine slotsEngine;

	public GameObject linesRoot;
    [SerializeField] private Material lineMaterial;
    [SerializeField] private GameObject pointsRoot;
    [TooltipAttribute("Line colors to display")]
    [SerializeField] private Color[] lineColor;

    private LineMaker[] lines;
    /// <summary>
    /// Indexed [column, row]. Column 0 is the left extension, columns 1 to numberOfReels are the
    /// reels, and the last column is the right extension.
    /// </summary>
    private Transform[,] linePoints;
    /// <summary>
    /// Lines currently in the win cycle, in the order they were added. currentFlashingLine indexes
    /// this list.
    /// </summary>
    private List<LineMaker> linesFlashing;
    private bool isReady;


    #endregion


    #region - Public Variables -
    [SerializeField] private UILabel currentShownLineLabel;
    [TooltipAttribute("For testing, turn this on and change the active lines to view what WinBoxes are asociated with what lines")]
    private bool showWinBoxesInLinePreview;
    #endregion


    #region - Editable Info -
    private int currentFlashingLine;
    private float currentFlashingLineTimeLeft;
    private int lastFlashingLine;
    public UISprite darkenBG;


    /// <summary>
    /// How far to extend the lines beyond the first and last reels (visual)
    /// </summary>
    [SerializeField][TooltipAttribute("How far to extend the lines beyond the first and last reels (visual)")] private float extendLineDistance = 2f;
    [SerializeField] private float lineThickness = 3.5f;
    [SerializeField] private float vlineFadeDuration = .2f;
    [SerializeField] private float lineFlashingCycleDelay = .15f;
    [SerializeField] private float cycleFadeInSpeed = .25f;
    [SerializeField] private float cycleFadeOutSpeed = 1.25f;
    #endregion
    bool firstCycle;
    bool showingAllWonLines;


    public Color GetLineColor(int index)
    {
        // Indices wrap around. With 4 colors, index 5 gives color 1. An empty color array throws
        // DivideByZeroException.
        return lineColor[index % lineColor.Length];
    }

    #region - Unity Messages - 

    void Awake()
    {
        slotsEngine = MonoSingletonSelfGenerating<SlotsEngine>.Instance;
    }

    // Use this for initialization
    void Start()
    {
        NGUITools.SetActive(linesRoot, true);
        NGUITools.SetActive(pointsRoot, true);
    }

    #endregion

    #region - Init Lines -

    public void Init()
    {
        // Create the line points
        CreateLinePoints();

        lines = new LineMaker[slotsEngine.machine.numberOfLines];
        linesFlashing = new List<LineMaker>();

        // Create the lines
        for (int i = 0; i < lines.Length; i++)
        {
            // Colors are looked up with i + 1, so the first line uses the second color.
            Color c = GetLineColor(i + 1);

            if (slotsEngine.machine.type == SlotMachine.MachineType.BlazingSevens)
            {
                c = new Color(0, 0, 0, 0); // Clear
            }

            int[] lineString = slotsEngine.machine.lineStrings[i];
            LineMaker lm = NGUITools.AddChild<LineMaker>(linesRoot);

            // Two more points than reels: one to start the line before the first reel and one to
            // end it after the last.
            lm.points = new Transform[lineString.Length + 2];
            lm.lineMaterial = lineMaterial;
            lm.joins = Vectrosity.Joins.Weld;
            lm.color = c;
            lm.thickness = lineThickness;
            lm.fadeDuration = vlineFadeDuration;

            for (int p = 0; p < lm.points.Length; p++)
            {
                // Get the transform point that corresponds to the number in the lineString array
                string pointName = "point" + i.ToString() + p.ToString();
                // The clamp makes the extension points repeat the end rows. With 5 reels and
                // lineString {1,0,0,0,1}, p = 0 uses row 1. Points 1 to 5 use lineString[0..4]. p
                // = 6 clamps to index 4, so row 1.
                int row = lineString[Mathf.Clamp(p - 1, 0, slotsEngine.machine.numberOfReels - 1)];

                if (linePoints[p, row] == null)
                    Debug.LogError("linePoints[" + p + ", " + row + "] was null");

                Transform pointTransform = linePoints[p, row];

                if (pointTransform)
                {
                    lm.points[p] = pointTransform.transform;
                }
                else
                {
                    Debug.LogError("initializing lines manager did not find or create point named " + pointName);
                }
            }

            lines[i] = lm;
        }

        // Update ignores flashing until this flag is set, because lines and linesFlashing do not
        // exist before Init.
        isReady = true;
    }

    #endregion

    #region - Init Points -

    void CreateLinePoints()
    {
        linePoints = new Transform[slotsEngine.machine.numberOfReels + 2, slotsEngine.machine.numberOfRows];

        // Reel runs from -1 to numberOfReels and is stored at reel + 1, so the extension columns
        // get symbol positions for the reel indices just outside the machine.
        for (int reel = -1; reel < slotsEngine.machine.numberOfReels + 1; reel++)
        {
            for (int row = 0; row < slotsEngine.machine.numberOfRows; row++)
            {
                linePoints[reel + 1, row] = CreateLinePoint(reel, row, MonoSingleton<ReelsManager>.Instance.GetSymbolPosition(reel, row, extendLineDistance));
            }
        }
    }

    #endregion

    #region - Line Point Creation -

    Transform CreateLinePoint(int reel, int row, Vector3 position)
    {
        GameObject newPoint = NGUITools.AddChild(linesRoot);
        newPoint.name = "point" + (reel + 1) + row;

        // Every point takes the z of its parent, so the whole grid lies at one depth while x and y
        // come from the reel layout.
        Vector3 p = new Vector3(position.x, position.y, newPoint.transform.parent.position.z);
        newPoint.transform.position = p;

        return newPoint.transform;
    }

    #endregion

    #region - Unity Messages -

    // Update is called once per frame
    public void Update()
    {
        if (isReady)
        {
            UpdateFlashingLines();
        }
    }

    void UpdateFlashingLines()
    {
        if (linesFlashing.Count > 0)
        {
            // Counts down by frame time. Each time it drops below zero it is refilled with
            // lineFlashingCycleDelay.
            currentFlashingLineTimeLeft = currentFlashingLineTimeLeft - Time.deltaTime;
            if (currentFlashingLineTimeLeft < 0)
            {
                currentFlashingLineTimeLeft = lineFlashingCycleDelay;

                if (showingAllWonLines)
                {
                    // The first expiry after AddFlashingLine replaces the "all lines shown" view.
                    // HideAllLines also sets firstCycle.
                    HideAllLines();
                }
                showingAllWonLines = false;
                //  If the first cycle, cycle regardless of count
                if (firstCycle)
                {
                    firstCycle = false;
                    ChangeLineColors();
                }
                else
                {
                    //  After the first cycle, don't cycle if only one
                    if (linesFlashing.Count > 1)
                    {
                        ChangeLineColors();
                    }
                }
            }
        }
    }

    #endregion

    void ChangeLineColors()
    {
        if (linesFlashing.Count > 0) // Check the count just in case something weird is happening
        {
            // Hides the current line and shows the next one, wrapping at the end. With 3 lines the
            // index goes 0→1→2→0. With 1 line it wraps back to 0 and shows the same line again.
            linesFlashing[currentFlashingLine].InstantLineActive(false);
            lastFlashingLine = currentFlashingLine;
            currentFlashingLine++;
            
            if (currentFlashingLine >= linesFlashing.Count)
            {
                currentFlashingLine = 0;
            }
            linesFlashing[currentFlashingLine].InstantLineActive(true);
        }

        // Inform anyone who cares that we are doing this special operation
        NotificationCenter.DefaultCenter.PostNotification(this, "OnWinningLineColorChange");
    }

    public int GetLinesCount()
    {
        return lines.Length;
    }

    /// <summary>
    /// Returns the 1-based number of the line flashing now, or 0 when nothing is flashing. A line
    /// that is not in lines gives IndexOf -1, and the +1 turns that into 0 as well.
    /// </summary>
    public int GetCurrentFlashingLine()
    {
        if (linesFlashing.Count > 0) // Make sure the count is more than 0
        {
            return Array.IndexOf(lines, linesFlashing[currentFlashingLine]) + 1;
        }
        else
        {
            return 0;
        }
    }

    private void InstantHideLine(int indexNumber)
    {
        lines[indexNumber].InstantLineActive(false);
    }

    private void InstantShowLine(int indexNumber)
    {
        lines[indexNumber].InstantLineActive(true);
    }

    /// <summary>
    /// A negative index is ignored. Otherwise the line fades out over its fadeDuration.
    /// </summary>
    private void HideLine(int indexNumber)
    {
        if (indexNumber > -1)
        {
            lines[indexNumber].LineActive(false);
        }
    }

    private void ShowLine(int indexNumber)
    {
        if (indexNumber > -1)
        {
            // A cycleFadeInSpeed of zero skips showing the line, but the label below is still
            // updated.
            if (cycleFadeInSpeed != 0)
            {
                if (showWinBoxesInLinePreview)
                {
                    HideAllLines();

                    MonoSingleton<WinBoxes>.Instance.HideAll();

                    // Marks the line's row on each of reels 0 to 4 with a win box, then refreshes
                    // every WinBoxHighlighter in the scene.
                    for (int reel = 0; reel < 5; reel++)
                    {
                        MonoSingleton<WinBoxes>.Instance.AddWinBox(reel, slotsEngine.machine.lineStrings[indexNumber][reel], 0, true);
                    }

                    // Update the win box colors
                    WinBoxHighlighter[] highlighters = FindObjectsOfType(typeof(WinBoxHighlighter)) as WinBoxHighlighter[];
                    foreach (WinBoxHighlighter outlines in highlighters)
                    {
                        outlines.UpdateColors();
                    }
                }

                lines[indexNumber].LineActive(true);
            }
        }

        if (currentShownLineLabel)
        {
            // The label shows the 1-based line number.
            currentShownLineLabel.text = (indexNumber + 1).ToString();
        }
    }

    /// <summary>
    /// Show a bunch of lines while hovering over a line button
    /// </summary>
    public void ShowLinesPreview(int lineNumber)
    {
        HideWinningLines();

        MonoSingleton<WinBoxes>.Instance.DarkenReels();

        // For BlazingSevens, we don't need to display lines.
        if (slotsEngine.machine.type == SlotMachine.MachineType.BlazingSevens)
        {
            return;
        }

        for (int i = 0; i < lines.Length; i++)
        {
            if (i < lineNumber)
            {
                ShowLine(i);
            }
            else
            {
                HideLine(i);
            }
        }
    }

    public void HideAllLines()
    {
        // Setting firstCycle here makes the next flash cycle change lines even when only one line
        // is flashing.
        firstCycle = true;

        for (int i = 0; i < lines.Length; i++)
        {
            InstantHideLine(i);
        }
    }

    public void ShowWinningLines()
    {
        for (int i = 0; i < slotsEngine.machine.numberOfLines; i++)
        {
            // Every line with a positive credit value joins the cycle. Indices are passed as
            // 1-based numbers.
            if (slotsEngine.machine.lineCreditValues[i] > 0)
            {
                AddFlashingLine(i + 1);
            }
        }
    }

    /// <summary>
    /// Manually add lines to be flashed when winning
    /// lineNumber is the line number, not index
    /// </summary>
    public void AddFlashingLine(int lineNumber)
    {
        // Converts the 1-based number to an index. The list accepts duplicates, so adding a line
        // twice makes it appear twice per cycle.
        linesFlashing.Add(lines[lineNumber - 1]);
        ShowLine(lineNumber - 1);
        showingAllWonLines = true;
    }

    public void HideWinningLines()
    {
        if (linesFlashing.Count > 0)
        {
            for (int i = 0; i < linesFlashing.Count; i++)
            {
                linesFlashing[i].InstantLineActive(false);
            }

            linesFlashing.Clear();
        }

        // The timer is refilled so the next set of winning lines waits a full delay before cycling
        // starts.
        currentFlashingLineTimeLeft = lineFlashingCycleDelay;

        if (currentShownLineLabel)
        {
            currentShownLineLabel.text = string.Empty;
        }

        currentFlashingLine = 0;
        lastFlashingLine = 0;

        HideAllLines();
        MonoSingleton<WinBoxes>.Instance.HideAll();
        MonoSingleton<ReelsManager>.Instance.StopAllBlinks();
    }
}
