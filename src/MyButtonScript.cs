/*
 * Alternately unsubscribes and resubscribes checkbtn on DelegatesHandler.MyButtonDelegate with
 * each checkbtn2 call, and removes it on destroy.
 */
using UnityEngine;

public class MyButtonScript : MonoBehaviour
{


	private int counter;

	void Start()
	{
	}

	void subscribe()
	{

		if (DelegatesHandler.MyPauseDelegate == null)
		{
			checkbtn ();
		}

	}

	void checkbtn()
	{

		Debug.Log ("checkbtn");
	}

	void checkbtn22()
	{

		Debug.Log ("checkbtn222222");
	}

	void checkbtn2 ()
	{
		counter++;
		// Counter cycles 1, 2, 0: the first call removes checkbtn, the second re-adds it and
		// resets the count.
		if (counter == 1) 
		{
			Debug.Log ("pausegame");
			DelegatesHandler.MyButtonDelegate  -= checkbtn;
		}

		if (counter == 2)
		{
			Debug.Log ("resumegame");
				DelegatesHandler.MyButtonDelegate  += checkbtn;
				counter = 0;
		}
	}

	void OnDestroy()
	{
		// Keeps the static delegate from holding this destroyed object's handler.
		DelegatesHandler.MyButtonDelegate  -= checkbtn;
	}
}
