/*
 * Slowly rotates the object about its local axes, using a list of 30 small random offset vectors.
 * Start fills the list and schedules reRandom, which keeps rescheduling itself and walks the
 * shared index up and down the list. Each Update calls the overridable MainMovement hook and then
 * applies the current vector.
 */
using UnityEngine;
using System.Collections;

public class HeadMovement : MonoBehaviour 
{
	ArrayList lstMovimentos;
	int indice;
	Vector3 firstPosition;
	Vector3 firstRotation;

	// Use this for initialization
	void Start () 
	{
		firstPosition = this.gameObject.transform.localPosition;
		firstRotation = this.gameObject.transform.localEulerAngles;

		lstMovimentos = new ArrayList();

		for (int i = 0; i < 15; i++) 
		{
			Vector3 vetorAtt = Vector3.zero;

			// The integer Random.Range excludes its maximum, so each component is -0.30 to 0.29 in
			// steps of 0.01.
			vetorAtt.x = (Random.Range (-30, 30) / 100.0f);
			vetorAtt.y = (Random.Range (-30, 30) / 100.0f);
			vetorAtt.z = (Random.Range (-30, 30) / 100.0f);

			lstMovimentos.Add (vetorAtt);
		}

		// Entry i+15 is the negation of entry i.
		for (int i = 0; i < 15; i++) 
		{
			Vector3 vetorAtt = (Vector3)lstMovimentos[i];
			vetorAtt.x = vetorAtt.x * -1;
			vetorAtt.y = vetorAtt.y * -1;
			vetorAtt.z = vetorAtt.z * -1;
			lstMovimentos.Add (vetorAtt);
		}

		indice = 0;
		Invoke ("reRandom", 0.1f);
	}
	
	// Update is called once per frame
	void Update () 
	{		
		MainMovement ();

		Vector3 novoVetor = (Vector3)lstMovimentos[indice];

		// For example, an x of 0.2 adds 0.002 degrees per frame.
		this.gameObject.transform.localEulerAngles = new Vector3 (this.gameObject.transform.localEulerAngles.x + (sp * novoVetor.x), this.gameObject.transform.localEulerAngles.y + (sp * novoVetor.y), this.gameObject.transform.localEulerAngles.z + (sp * novoVetor.z));
	}

	float sp = 0.01f;
	bool  subindoIndice = true;

	void reRandom()
	{
		if (subindoIndice) 
		{
			// At index 29 the direction flips but the index stays put, so each end entry is held
			// for two intervals.
			subindoIndice = (((indice + 1) >= lstMovimentos.Count) ? false : subindoIndice);
			indice =  (((indice + 1) >= lstMovimentos.Count) ? indice : indice + 1);
		} 
		else 
		{
			subindoIndice = (((indice - 1) < 0) ? true : subindoIndice);
			indice =  (((indice - 1) < 0) ? 0 : indice - 1);
		}
		
		// The integer overload yields 3, 4 or 5 seconds.
		float randomTime = Random.Range (3, 6);

		Invoke ("reRandom", randomTime);
	}

	protected virtual void MainMovement()
	{

	}

	protected virtual void InitMovement()
	{

	}
}
