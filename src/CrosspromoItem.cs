/*
 * Shows one cross-promotion tile. init stores the tag, texture, URL map and click callback, labels
 * the tile, and sets the UITexture's uvRect to one cell of a shared sheet that is ROW_LENGTH
 * columns wide. ClickedPromo runs the callback first and then opens the "android" URL.
 */
using UnityEngine;
using System.Collections.Generic;

public class CrosspromoItem : MonoBehaviour {
	public static int ROW_LENGTH = 4;
	
	private string _tag;
	
	private Dictionary<string, string> urls;
	private System.Action callback;
	
	public UILabel label;
	public UITexture uiTexture;
	
	private Texture2D texture;
	
	private int index;
	
	private float positionX;
	private float positionY;
	private float xPercentage;
	private float yPercentage;
	
	public void init(string tag, int index,int totalRows ,Texture2D texture, Dictionary<string, string> urls, System.Action clickCallback )
	{
		this._tag = tag;
		
		this.index = index;
		
		this.texture = texture;
		
		this.urls = urls;
		
		this.callback = clickCallback;
		
		this.label.text = this._tag;
		
		// Cells are numbered row by row from the top-left, so index 5 with 4 columns is column 1,
		// row 1.
		int columnIndex = index % ROW_LENGTH;
		int rowIndex = index / ROW_LENGTH;
		
		xPercentage = (float)1 / ROW_LENGTH;
		yPercentage = (float)1 / totalRows;
		
		positionX = xPercentage * (float)columnIndex;
		// UV y grows upward, so rows are counted down from 1.0. With totalRows 3, row 1 gives y =
		// 1 - (1/3)*2 ≈ 0.333 and a height of 0.333.
		positionY = 1.0f - yPercentage * (rowIndex + 1);
		
		Rect rect = new Rect(
			positionX, 
	    	positionY, 
	    	xPercentage, 
	    	yPercentage);
		
		this.uiTexture.mainTexture = texture;
		this.uiTexture.uvRect = rect;
	}
	
	public void ClickedPromo()
	{
		if(this.callback != null)
		{
			this.callback();
		}
		
		string url = urls["android"];
		
		Application.OpenURL(url);
	}
}
