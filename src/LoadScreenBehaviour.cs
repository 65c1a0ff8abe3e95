/*
 * Shows or hides a loading overlay on "SHOW_LOADING" and can load a scene asynchronously. With
 * fading, iTween drives the fade sprite's alpha from 0 to 1. FadeInComplete then shows the
 * overlay, starts the dot animation and fades back, loading the scene at the end if one was named.
 * Hiding fades, hides the overlay, then fades back. Without fading, everything happens at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
			
public class LoadScreenBehaviour : MonoBehaviour
{
		public static bool isLoadScreenVisible = false;
	    
		public GameObject loadScreen;
		public tk2dTextMesh loadText;
		public GameObject eye;
		public tk2dSprite fade;

		private string sceneToLoad;
		private float fadeTime = 0.25f;
	    
		void OnEnable(){
			eye.transform.localPosition = new Vector3(1,1,1);
			Messenger<bool, string, bool>.AddListener("SHOW_LOADING", ShowLoading);
		}
	    
		void OnDestroy(){
			Messenger<bool, string, bool>.RemoveListener("SHOW_LOADING", ShowLoading);
		}

		public void ShowLoading(bool show, string scene, bool isFade){
			// An ad is shown only when showing toward the "MainMenu" scene.
			if(scene!=null && scene == "MainMenu" && show){
				Debug.Log(" SHOWING ADD ----------------------------- ");
				FuseAdsManager.Instance.ShowAd();
			}
			if(isFade) {
				if(show) {
					isLoadScreenVisible = true;
					Offers.deactivateOffersUI();
					Hashtable args = new Hashtable();
					args.Add("from", 0.0f);
					args.Add("to", 1.0f);
					args.Add("time", fadeTime);
					args.Add("ignoretimescale", true);
					// iTween calls Fade with each interpolated value, and the oncomplete method
					// when the tween ends.
					args.Add("onupdate", "Fade");
					args.Add("oncomplete", "FadeInComplete");

					iTween.ValueTo(gameObject, args);

					if(scene != null) {
						// Kept until FadeInComplete decides whether to load at the end of its
						// fade.
						sceneToLoad = scene;
					}
                   
				} else {
					isLoadScreenVisible = false;
					Hashtable args = new Hashtable();
					args.Add("from", 0.0f);
					args.Add("to", 1.0f);
					args.Add("time", fadeTime);
					args.Add("ignoretimescale", true);
					args.Add("onupdate", "Fade");
					args.Add("oncomplete", "FadeOutComplete");

					iTween.ValueTo(gameObject, args);
				}
			} else if(show) {
				isLoadScreenVisible = true;
				loadText.text = Strings.Instance.GetString("LOADING");
				loadScreen.SetActive(true);
				StartCoroutine("AnimateText");
				Offers.deactivateOffersUI();

				if(scene != null) {
					sceneToLoad = scene;
					LoadScene();
				}
			} else {
				loadScreen.SetActive(false);
				StopCoroutine("AnimateText");
				isLoadScreenVisible = false;
			}
		}
		
		private void LoadScene(){
			Application.LoadLevelAsync(sceneToLoad);
			// Cleared after the load starts, so a later show without a scene does not load it
			// again.
			sceneToLoad = null;

			Resources.UnloadUnusedAssets();
		}

		private void Fade(float alpha){
			fade.color = new Color(fade.color.r, fade.color.g, fade.color.b, alpha);
		}
		
		private void FadeInComplete(){
			loadText.text = Strings.Instance.GetString("LOADING");
			loadScreen.SetActive(true);
			this.StartCoroutine("AnimateText");

			Hashtable args = new Hashtable();
			args.Add("from", 1.0f);
			args.Add("to", 0.0f);
			args.Add("time", fadeTime);
			args.Add("ignoretimescale", true);
			args.Add("onupdate", "Fade");

			// Without a scene the tween just ends with the overlay still visible.
			if(sceneToLoad != null) {
				args.Add("oncomplete", "LoadScene");	
			}

			iTween.ValueTo(gameObject, args);
		}

		private void FadeOutComplete(){
			loadScreen.SetActive(false);
			StopCoroutine("AnimateText");

			Hashtable args = new Hashtable();
			args.Add("from", 1.0f);
			args.Add("to", 0.0f);
			args.Add("time", fadeTime);
			args.Add("ignoretimescale", true);
			args.Add("onupdate", "Fade");

			iTween.ValueTo(gameObject, args);
		}
		
		/// <summary>
		/// Cycles the text through zero to three dots, 0.25 s per step, until it is stopped by
		/// name.
		/// </summary>
		private IEnumerator AnimateText(){
			while(true) {
				loadText.text = Strings.Instance.GetString("LOADING").ToUpper();
				loadText.Commit();
                
				yield return new WaitForSeconds(0.25f);
                
				loadText.text += ".";
				loadText.Commit();
                
				yield return new WaitForSeconds(0.25f);
                
				loadText.text += ".";
				loadText.Commit();
                
				yield return new WaitForSeconds(0.25f);
                
				loadText.text += ".";
				loadText.Commit();
                
				yield return new WaitForSeconds(0.25f);
			}
		}
}
