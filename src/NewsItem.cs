/*
 * Fills a news layout with the headline, a random picture and the local current date, written as
 * full month name, two-digit day and four-digit year.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class NewsItem : MonoBehaviour {
	
	public Text NewsHeadline;
	public Text NewsDate;
	public Image NewsPicture;
	public List<Sprite> NewsSprites;

	public void SetHeadline(string message) {
		NewsHeadline.text = message;
		NewsDate.text = DateTime.Now.ToString("MMMM dd, yyyy");
		NewsPicture.sprite = NewsSprites[UnityEngine.Random.Range(0, NewsSprites.Count)];
	}
}
