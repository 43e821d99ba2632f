/*
 * Drives one tappable bubble: it drifts under a random force, takes stronger pushes when tapped,
 * and on the maxTapCounts-th tap it swells, adds score, waits for its pop sound and destroys
 * itself.
 */
using UnityEngine;
using System.Collections;

public class Bubble : MonoBehaviour
{
	public int maxTapCounts;
	public float popSpeed;
	public UILabel text;

	int tapCount;

	int velocityX;
	int velocityY;

	float adPos;

	void Start()
	{
		// Random.Range with int arguments excludes the upper bound, so each component lies in
		// -100..99; the same pair is reused for every later push.
		velocityX = Random.Range(-100,100);
		velocityY = Random.Range(-100,100);
		float size = Random.Range(0.25f , 0.4f);
		gameObject.transform.localScale = new Vector3(size , size , size);
	}

	void Update()
	{
		// Re-applies the starting force whenever the body is fully at rest, so a bubble that has
		// stopped starts drifting again.
		if(rigidbody2D.velocity == Vector2.zero)
			rigidbody2D.AddForce(new Vector2(velocityX , velocityY));

	}

	void OnMouseDown()
	{
		tapCount++;
		// Equality is enough because the popping tap disables the collider, and later clicks no
		// longer reach OnMouseDown.
		if(tapCount == maxTapCounts)
		{
			collider2D.enabled = false;
			StartCoroutine(Pop());
		}
		else
		{
			rigidbody2D.AddForce(new Vector2(velocityX * 2.5f , velocityY * 2.5f));
		}
	}

	IEnumerator Pop()
	{
		audio.Play();
		float tParam = Time.deltaTime * popSpeed;

		Vector3 to = transform.localScale + new Vector3(0.1f , 0.1f , 0.1f);

		// The Lerp factor grows every frame until it reaches 1, when Lerp returns the target
		// exactly and the loop ends; for example, a scale of 0.3 ends at 0.4.
		while(transform.localScale.x < to.x)
		{
			transform.localScale = Vector3.Lerp(transform.localScale , to , tParam);
			tParam += Time.deltaTime * popSpeed;

			yield return null;
		}

		renderer.enabled = false;
		collider2D.enabled = false;
		GameTools.score += 10;
		Game.currentLevelScore++;
		text.text = "Score: " + GameTools.score;

		// Waits out the rest of the pop sound before destroying the object, so the clip is not cut
		// off.
		yield return new WaitForSeconds(audio.clip.length - audio.time);
		Destroy(gameObject);
	}
}
