/*
 * Draws one 3D Vectrosity line through a set of scene transforms, sized to the screen height and
 * faded in or out by tweening its alpha. Start takes a snapshot of the point positions and builds
 * the line. It then applies activeOnStart. LineActive fades over fadeDuration through a GoKit
 * tween and a coroutine. InstantLineActive switches at once. Both can start a particle dot at the
 * first or last point. The line must be built before any alpha change, because UpdateAlpha writes
 * straight into myLine. Because of ExecuteInEditMode, Start also runs in the editor, while Update
 * only resizes during play.
 */
using UnityEngine;
using System.Collections;
using Vectrosity;

[ExecuteInEditMode]
public class LineMaker : MonoBehaviour {

	public bool activeOnStart;
	public bool reDraw;
	public Transform[] points = new Transform[0];
	private Vector3[] linePoints = new Vector3[0];
	public VectorLine myLine;
	public Color color = Color.green;
	public float thickness = 2;
	private Color mColor = Color.green;
	public Material lineMaterial;
	public float textureScale = 1f;
	public bool isTiledTexture;
	private LineType lineType;
	/// <summary>
	/// Join style passed to the VectorLine constructor when the line is built.
	/// </summary>
	public Joins joins;
	public float fadeDuration = 2f;
	public ParticleSystem lineDotHighlight;
    /// <summary>
    /// Layer the line is drawn on. MakeLine overwrites it with the parent's layer whenever this
    /// object has a parent.
    /// </summary>
    public int guiLayer = 16;
    public bool useEndPoint;
    private Transform lineStartingDot;

    private int screenHeight;
    private int screenWidth;
    /// <summary>
    /// These m-prefixed fields hold the settings that were used for the last build, including the
    /// point snapshot that isLineDifferent walks.
    /// </summary>
    private Vector3[] mLinePoints;
    private int pointLength;
    private LineType mLineType;
    private Joins mJoins;
    private Material mlineMaterial;
    private float mWidth;
    private float mThickness;

    /// <summary>
    /// GoKit tweens this property by its name, so renaming it breaks TweenAlpha. Its value only
    /// reaches the line through the tween's onUpdate callback.
    /// </summary>
    public float alphaValue
    {
        get;
        set;
    }

	/// <summary>
	/// Returns true as soon as one transform has moved away from its position in the snapshot. The
	/// loop bound comes from mLinePoints, which MakeLine points at the same array as linePoints.
	/// </summary>
	bool isLineDifferent(){
		for (int i=0; i<mLinePoints.Length; i++){
			if (points[i].position != linePoints[i]){
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Fading in only does something when the object is inactive. Alpha is first set to 0 so the
	/// line does not flash at full opacity before the tween starts. Fading out only does something
	/// when the object is active. Either early return skips the tween when the line is already in
	/// the requested state.
	/// </summary>
	public void LineActive(bool trueOrFalse){ 

		if(trueOrFalse){
			if(!gameObject.activeSelf){ 
				UpdateAlpha(0);
				gameObject.SetActive(true);
                if(lineDotHighlight){
                    if (gameObject.activeSelf && gameObject.activeInHierarchy)
                    {
                        StartCoroutine(moveLineDotParticle());
                    }
                    else
                    {
                        Debug.LogWarning("Coroutine - LineMaker.moveLineDotParticle() was unable to be called because the object '" + gameObject.name + "' is inactive");
                    }
                }
			} else {
				return;
			}
		}
		else
		{ 
			if(!gameObject.activeSelf){
				return;
			}
		}

        // Coroutines cannot start on an inactive object, so the same check is made again here
        // before the fade starts.
        if (gameObject.activeSelf && gameObject.activeInHierarchy)
        {
            StartCoroutine(IsVisible(trueOrFalse));
        }
        else
        {
            Debug.LogWarning("Coroutine - LineMaker.IsInvisible(" + trueOrFalse + ") was unable to be called because the object '" + gameObject.name + "' is inactive");
        }
	}

    /// <summary>
    /// Sets visibility and alpha with no tween. The object is activated before the dot coroutine
    /// starts, because a coroutine needs an active object.
    /// </summary>
    public void InstantLineActive(bool trueOrFalse)
    {
        gameObject.SetActive(trueOrFalse);

        if (trueOrFalse)
        {
            UpdateAlpha(1);
            if (lineDotHighlight)
            {
                if (gameObject.activeSelf && gameObject.activeInHierarchy)
                {
                    StartCoroutine(moveLineDotParticle());
                }
                else
                {
                    Debug.LogWarning("Coroutine - LineMaker.moveLineDotParticle() was unable to be called because the object '" + gameObject.name + "' is inactive");
                }
            }
        }
        else
        {
            UpdateAlpha(0);
        }
    }

	void Start () {

        screenWidth = Screen.width;
        screenHeight = Screen.height;

		VectorLine.SetCamera3D(Camera.main);
		// The division is integer division, so the width grows in whole steps. For example, a
		// height of 1080 gives 1080/129 = 8, and a thickness of 2 then gives a width of 16.
		mWidth = thickness * (screenHeight / 129);

        // The particle dot starts at the last point when useEndPoint is set, otherwise at the
        // first point. With no points it stays null.
        if (points.Length > 0 && useEndPoint)
        {
            lineStartingDot = points[points.Length - 1];
        }
        else if (points.Length > 0)
        {
            lineStartingDot = points[0];
        }
		// The line is built while the object is still active, so it exists even when activeOnStart
		// then hides the object.
		MakeLine();
		gameObject.SetActive(activeOnStart);
	}
	
	void Update () {

        // Resizing is limited to play mode, because ExecuteInEditMode also calls Update in the
        // editor. It redraws only when the screen size changes.
        if (Application.isPlaying)
        {
            if (screenWidth != Screen.width || screenHeight != Screen.height)
            {
                screenWidth = Screen.width;
                screenHeight = Screen.height;
                mWidth = thickness*(screenHeight / 129);
                myLine.lineWidth = mWidth;
                myLine.Draw3D();
            }
        }

	}

	void MakeLine (){
        if(transform.parent != null)
        {
            guiLayer = transform.parent.gameObject.layer;
        }
        // The layer is set globally on VectorLine before the constructor runs, so the new line
        // picks it up.
        VectorLine.vectorLayer3D = guiLayer;

		if(transform.FindChild("Vector MyLine") != null)
		{
			// DestroyImmediate is used because Destroy is deferred to the end of the frame. The
			// FindChild check below would still find the old child and skip the rebuild.
			DestroyImmediate(transform.FindChild("Vector MyLine").gameObject);
		}

		if(points.Length <= 0){
			return;
		}

		LoadPositions();

		if(transform.FindChild("Vector MyLine") == null ){

			// Stores the settings used for this build in the m-prefixed fields.
			pointLength = points.Length;
			mLinePoints = linePoints;
			mLineType = lineType;
			mJoins = joins;
			mlineMaterial = lineMaterial;
			mColor = color;
			mThickness = thickness;
            screenHeight = Screen.height;
            screenWidth = Screen.width;
            mWidth = thickness*(screenHeight / 129);

			myLine = new VectorLine("MyLine", linePoints, color, lineMaterial, mWidth, lineType, joins);
			// Parenting the generated line object under this transform keeps it inside this
			// object's hierarchy, which SetActive toggles.
			myLine.vectorObject.transform.parent = transform;
			
			if(isTiledTexture){
				myLine.SetTextureScale(transform, textureScale);
			}
			myLine.Draw3D();
		}

	}

	void LoadPositions(){
		// Builds a new array instead of writing into the old one, so an array already held in
		// mLinePoints stays unchanged.
		Vector3[] tempPoints = new Vector3[points.Length];
		for(int i=0; i< points.Length; i++){
			tempPoints[i] = points[i].position;
		}
		linePoints = tempPoints;
	}

	/// <summary>
	/// Builds the line only when none exists yet.
	/// </summary>
	void CheckVectorLine(){
		if(myLine == null){
		     MakeLine();   
		}
	}
	
	void UpdateAlpha(float currentValue)
    {
        // Keeps the configured RGB and replaces only the alpha. This throws if myLine was never
        // built, for example when points is empty.
        var tempColor = new Color(color.r, color.g, color.b, currentValue);
        myLine.SetColor(tempColor);
    }

    void TweenAlpha(bool isActive)
    {
        // The tween runs from the current alphaValue to 1 or 0 over fadeDuration. Each update step
        // pushes the new alpha into the line's color.
        float goToAlpha = isActive ? 1 : 0;
        GoTweenConfig tweenAlphConfig = new GoTweenConfig()
                .floatProp("alphaValue", goToAlpha)
                .onUpdate((AbstractGoTween tweenAlphUpdate) =>
                {
                    UpdateAlpha(alphaValue);
                });

        Go.to(this, fadeDuration, tweenAlphConfig);
    }

	IEnumerator IsVisible ( bool isActive ) {

        TweenAlpha(isActive);
		// The wait matches the tween duration, so a hidden line is deactivated only after it has
		// finished fading to 0.
		yield return new WaitForSeconds(fadeDuration);
		if(!isActive){
			gameObject.SetActive(false);
		}
		yield break;
	}

	IEnumerator moveLineDotParticle () {
        lineDotHighlight.transform.position = lineStartingDot.position;
        // Places the particle one unit lower on z than the starting point.
        lineDotHighlight.transform.position = new Vector3(lineDotHighlight.transform.position.x, lineDotHighlight.transform.position.y, lineDotHighlight.transform.position.z - 1);
        lineDotHighlight.startColor = color;
        // Waits one frame after moving and tinting the particle system before calling Play.
        yield return null;
        lineDotHighlight.Play();
	}


}
