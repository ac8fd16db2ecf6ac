/*
 * @brief   Script for fading numbers on hit.
 */
using UnityEngine;
using System.Collections;

public class Fade : MonoBehaviour
{
	/**
	 * @var Renderer The number renderer.
	 *
	 */
	public Renderer myRenderer;
	/**
	 * @var bool Controls whether or not to restart the fade after it finishes.
	 */
	public bool loop = false;
	/**
	 * @var bool Whether the script is waiting or not.
	 */
	private bool isWaiting = false;
	/**
	 * @var float The alpha level.
	 */
	private float alpha = 1.0f;
	/**
	 * @var float Time to wait in coroutine
	 */
	public float waitTime = 0.5f;
	/**
	 * @var float Speed to do the fade.
	 */
	public float speed = 1.5f;

	void Start()
	{

	}

	void Update()
	{
		if(!isWaiting)
		{
			Color c = myRenderer.material.color;
			alpha -= Time.deltaTime / speed;
			c.a = alpha;
			myRenderer.material.color = c;

			if(c.a <= 0)
			{
				if(loop)
				{
					StartCoroutine("Wait");
				}
				else
				{
					Destroy(gameObject);
				}
			}
		}
	}

	IEnumerator Wait()
	{
		isWaiting = true;
		yield return new WaitForSeconds(waitTime);

		alpha = 1.0f;

		isWaiting = false;
	}
}
