/*
 * Builds the level-select screen: Start sizes the page selector from the LevelData keys, fills one
 * icon per level with its number, stars and lock state, and adds one hint dot per page; Update
 * then keeps a single dot highlighted on the selector's current page.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using GameDataEditor;

public class LevelSelect :GameWindowInterface
{
	public LevelListMaker maker;
	public SelectType1 pageSelect;
	public UITween WindowAnim;

	public Image pageHintImage;
	public Sprite pageActivateSprite;
	public Sprite pageNoActivateSprite;
	public SelectType1 Page;
	List<Image> pagelist=new List<Image>();
	public float offectx=10;
	int nowPageIndex=0;
	void Start ()
	{	
		List<string> levelKeys= new List<string>();
		
		List<string> schemaKeys=Main.Sington().GetKeysBySchema("LevelData");
		foreach(var i in schemaKeys)
		{	
			levelKeys.Add(i);
		}
		
		// Rounds up so a partial last page still counts, e.g. 23 levels at 10 per page gives 3
		// pages.
		int pageCount=Mathf.CeilToInt((float)levelKeys.Count/maker.GetPageCountPer());
		pageSelect.maxPage= pageCount;
		pageSelect.nowPage=maker.GetLevelPage(Main.Sington().GetUserData().nowlevel);
		
		var icons=maker.MakeList(levelKeys.Count);
		for(int i=0;i<icons.Count;i++)
		{
			GDELevelDataData levelData=null;
			Main.Sington().GetGameDate().TryGetCustom(levelKeys[i],out levelData);
			// Drops the first five characters of the key and parses the rest, so keys must be a
			// five-character prefix followed by digits.
			icons[i].GetComponent<LevelIcon>().level=int.Parse(levelData.Key.Remove(0,5));
			icons[i].GetComponent<LevelIcon>().starCount=levelData.nowStars;
			if(levelData.isunlcok==false)
			{
				icons[i].GetComponent<LevelIcon>().SetLock();
			}
			else
			{
				icons[i].GetComponent<LevelIcon>().SetUnLock();
			}
		}
			CreatePageHint();
	}
	public void Back()
	{
		CloseWindow();
	}
	public void CreatePageHint()
	{
		pagelist.Add(pageHintImage);
		// Index 0 is the scene's own hint image; each clone sits offectx further right, e.g.
		// offectx 10 gives x, x+10, x+20.
		for(int i=1;i<Page.maxPage;i++)
		{
			var p=UnityEngine.Object.Instantiate(pageHintImage.gameObject).GetComponent<Image>();
			p.transform.parent=pageHintImage.transform.parent;
			Vector3 anch=pageHintImage.GetComponent<RectTransform>().anchoredPosition;
			p.GetComponent<RectTransform>().localScale=Vector3.one;
			anch.x+=offectx*i;
			p.GetComponent<RectTransform>().anchoredPosition=anch;
			
			pagelist.Add(p);
		}
		pagelist[nowPageIndex].sprite=pageActivateSprite;
		pagelist[nowPageIndex].SetNativeSize();
	}
	void Update () {
		// nowPageIndex starts at 0, so the first frame moves the highlight to the selector's page.
		if(nowPageIndex!=Page.nowPage)
		{
			pagelist[nowPageIndex].sprite=pageNoActivateSprite;
			pagelist[nowPageIndex].SetNativeSize();
			nowPageIndex=Page.nowPage;
			pagelist[nowPageIndex].sprite=pageActivateSprite;
			pagelist[nowPageIndex].SetNativeSize();
		}
	}
}
