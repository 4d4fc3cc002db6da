/*
 * Activates and tints the child sprites that mark one payline's cells on a small reel grid.
 */
using UnityEngine;

public class LineHelpBlock : MonoBehaviour 
{

	// Use this for initialization
    void Start()
    {
	
	}

    public void Init(int[] line, Color color)
    {
        for (int i = 0; i < line.Length; i++ )
        {
            // Child names join the column index with the row taken from the line. For example,
            // line {1,0,2} lights square01, square10 and square22; any missing child or sprite is
            // skipped.
            string transfName = "square" + i.ToString() + line[i].ToString();
            Transform myTransf = transform.FindChild(transfName);
            if (myTransf != null)
            {
                UISprite mySprite = myTransf.GetComponent<UISprite>();
                if (mySprite != null)
                {
                    NGUITools.SetActive(myTransf.gameObject, true);
                    mySprite.color = color;
                    
                }
            }
        }


    }

	// Update is called once per frame
	void Update () 
	{
	
	}
}
