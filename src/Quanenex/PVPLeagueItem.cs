/*
 * Draws one ranked row of a league list and fetches a player photo for it. InitializeUI stores the
 * user, colours the row by rank parity, shows an icon for ranks 1 to 4 and wires the button to
 * request that user's details. Each time the row is enabled, it waits 1.5 seconds, posts the
 * user's name and ID to a server, and then shows either a downloaded profile picture or the
 * fotoSule sprite.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Quanenex{
	public class PVPLeagueItem : BaseClass{
		public string UserName;
		public string UserID;
		public int Rank;
		[Header("UI")]
		public Image MainImage;
		public RectTransform MainRect;
		public Text RankText;
		public Image RankIcon;
		public Text UserNameText;
		public Text WinText;

		[Header("Button")]
		public Button MainButton;
		
		void Start(){
			MainButton.onClick.AddListener(ShowPlayerDetail);
		}

		public void InitializeUI(string _userID, int _rank, string _userName, int _win){
			UserName = _userName;
			UserID = _userID;
			Rank = _rank;
			// Odd ranks take the odd colour, so rank 3 gets PVPOddNumberColor and rank 4 gets
			// PVPEvenNumberColor, which stripes the list.
			if(Rank % 2 == 1){
				MainImage.color = State.PVPOddNumberColor;
			}else{
				MainImage.color = State.PVPEvenNumberColor;
			}

			RankIcon.gameObject.SetActive(true);
			if(Rank == 1){
				RankIcon.sprite = State.PVPLeagueFirstPositionIcon;
			}else if(Rank == 2){
				RankIcon.sprite = State.PVPLeagueSecondPositionIcon;
			}else if(Rank == 3){
				RankIcon.sprite = State.PVPLeagueThirdPositionIcon;
			}else if(Rank == 4){
				RankIcon.sprite = State.PVPLeagueFourthPositionIcon;
			}else{
				RankIcon.gameObject.SetActive(false);
			}

			RankText.text = _rank.ToString();
			UserNameText.text = _userName;

			WinText.text = _win.ToString();

			// Clearing first leaves a single ShowPlayerDetail listener, however many times the row
			// is reinitialised.
			MainButton.onClick.RemoveAllListeners();
			MainButton.onClick.AddListener(ShowPlayerDetail);
		}

		private void ShowPlayerDetail(){
			PVP.GetUserDetail(UserID);
		}

		public Image FBPhoto;
		public Sprite fotoSule;
		
		void OnEnable()
		{
			StartCoroutine(DelayCall());
		}
		/// <summary>
		/// Uses whatever UserName and UserID hold when the 1.5-second wait ends.
		/// </summary>
		IEnumerator DelayCall()
		{
			yield return new WaitForSeconds(1.5f);
			getFBPhotoLeague();
		}
		

		public void getFBPhotoLeague(){
			StartCoroutine(getFBPhoto(UserName,UserID));
		}
		
		IEnumerator getFBPhoto(string username, string userid){
			string url = "http://game.example/robotevolvetab/FBPhoto.php";

			WWWForm form = new WWWForm();
			form.AddField("command", "getFB");
			form.AddField("username", username);
			form.AddField("userid", userid);
			WWW page = new WWW (url, form);
			
			yield return page;
			
			Debug.Log("Result = " + page.text);
			// A reply that contains "empty", is empty, or is only one or two spaces counts as no
			// photo and falls back to fotoSule.
			if(!page.text.Contains("empty")
				&& !string.IsNullOrEmpty(page.text)
				&& page.text != " "
				&& page.text != "  "
				&& page.text != string.Empty){
				
				Debug.Log("Dapet");
				// The trimmed reply is used as the ID placed in the picture request.
				string fbid = page.text.Trim();
				
				Debug.Log("FB ID : " + fbid);
				
				string imageLink = "http://graph.facebook.com/" + fbid + "/picture?type=large";
				
				Texture2D temp = new Texture2D(0,0);
				WWW www = new WWW(imageLink);
				
				yield return www;
				
				temp = www.texture;
				// Wraps the whole downloaded texture in a sprite with a centred pivot.
				Sprite downloadedSprite = Sprite.Create(temp, new Rect(0, 0,
				                                                       temp.width, temp.height), new Vector2(0.5f, 0.5f));
				
				FBPhoto.sprite = downloadedSprite;
			}else{
				Debug.Log("Ga Dapet");
				FBPhoto.sprite = fotoSule;
			}
		}
	}
}
