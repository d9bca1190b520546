/*
 * Each physics step, disables every child Image and Text that sits more than its scaled width
 * beyond the left edge or the right edge (Screen.width), and re-enables the rest. The left edge is
 * min, which stays at its default 0. Children are gathered once in Start.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class OptimizationUnityUI : MonoBehaviour {

	ArrayList lst, lstRects;
	public CanvasScaler canvasScaler;
	Image[]			imagens;
	Text[]			textos;
	float max, min, scWidth, width;

	void Start () {
		max = Screen.width;
		imagens = GetComponentsInChildren<Image>();
		textos = GetComponentsInChildren<Text>();
		atualizar ();
	}

	public void atualizar(){
	}
	
	public void FixedUpdate () {

		scWidth = canvasScaler.referenceResolution.x;

		for (int i = 0 ; i < imagens.Length ; i ++) {
			// Converts a reference-resolution width into screen pixels: 200 on an 800 reference
			// with a 1600-pixel screen gives 400, so an element at x 2100 is hidden.
			width = (imagens[i].rectTransform.sizeDelta.x/ scWidth * max);
			if(imagens[i].rectTransform.position.x - width > max ){
				imagens[i].enabled = false;
			}
			else if(imagens[i].rectTransform.position.x + width <  min )
			{
				imagens[i].enabled = false;
			}
			else
			{
				imagens[i].enabled = true;
			}
		}
		// text
		for (int i = 0 ; i < textos.Length ; i ++) {
			width = (textos[i].rectTransform.sizeDelta.x/ scWidth * max);

			if(textos[i].rectTransform.position.x - width > max ){
				textos[i].enabled = false;
			}
			else if(textos[i].rectTransform.position.x + width <  min )
			{
				textos[i].enabled = false;
			}
			else
			{
				textos[i].enabled = true;
			}
		}
	}
}
