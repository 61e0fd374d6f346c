/*
 * Drives a hunted animal that charges the player once provoked and wounds them at close range.
 * Every method first checks the static gui_script.stopescene and does nothing while it is set. The
 * dead flag marks the charge: a first bullet hit or a bullet passing within 10 units sets it, and
 * while it holds, Update moves toward Target and calls Attack, which applies damage and the roar
 * sound under timers. The third hit plays the death animation, adds to the score and removes the
 * animal.
 */
using System;
using UnityEngine;

[Serializable]
public class loin : MonoBehaviour
{
	public int count;
	public Transform Target;
	public int Distanc;
	[NonSerialized()]
	public static bool ismove = true;
	public Texture tex;
	public bool kill1 = false;
	public int DistBull;
	public GameObject bullet;
	public bool dead = false;
	public int i;
	public bool Active = false;
	public float delay = 0F;
	public float adelay = 0F;

	public virtual void  Start (){
		DistBull = 100;
		dead = false;
		// Resetting DistBull to 100 every 0.02 seconds keeps a destroyed bullet's last measured
		// distance from triggering the near-miss check later; the repeat is started only if the
		// scene is running at Start.
		if(!gui_script.stopescene) InvokeRepeating("devalue", 0, 0.02F);
	}

	public virtual void  Update (){
		if (dead == true && !gui_script.stopescene)
		{
			transform.LookAt(Target);
			// Heads for a point 22 units along z from Target at 15 units per second.
			transform.position = Vector3.MoveTowards(transform.position, new Vector3(Target.position.x, Target.position.y, Target.position.z + 22), Time.deltaTime * 15);
		}
		if (!gui_script.stopescene)
		{
			// Whole-unit distance that Attack compares with its 60 and 25 thresholds.
			Distanc = (int) Vector3.Distance(Target.position, transform.position);
			if (dead == true)
			{
				Attack();
			}
			if (bullet != null)
			{
				DistBull = (int) Vector3.Distance(bullet.transform.position, transform.position);
			}
			// Active keeps this near-miss alert to once per instance, and the first hit sets it too,
			// so a hit or dying animal is not alerted again.
			if (DistBull < 10 && (dead == false && Active == false))
			{
				Active = true;
				dead = true;
			}
		}
	}

	public virtual void  OnCollisionEnter ( Collision collision  ){
		if (!gui_script.stopescene)
		{
			if (collision.other.tag == "Bullet")
			{
				// count tallies bullet hits; only the first and third change the outcome, while
				// every other hit clears dead.
				count++;
				if (count == 1)
				{
					ismove = false;
					dead = true;
					Active = true;
					animation.Play("run", PlayMode.StopAll);
				}
				else if(count == 3)
				{
					dead = false;
					CancelInvoke("Attack");
					animation.Play("death", PlayMode.StopAll);
					gui_script.currentscore += 1;
					Destroy(gameObject, 2);
				}
				else
				{
					dead = false;
				}
			}
		}
	}

	public virtual void  Walk_To_Player (){
		if (!gui_script.stopescene)
		{
			transform.LookAt(Target);
			// Shifts x by a random whole number between -10 and 10 so that animals starting
			// together spread out.
			i = (int) UnityEngine.Random.Range(-10F, 10F);
			Vector3 pos = transform.position;
			pos.x = (pos.x + i);
			transform.position = pos;
			animation.Play("run", PlayMode.StopAll);
			// Steps forward 5 units per second of frame time every 0.03 seconds until Attack
			// cancels it.
			InvokeRepeating("Running", 0, 0.03F);
		}
	}

	public virtual void  Walk_To_Player2 (){
		if (!gui_script.stopescene)
		{
			transform.LookAt(Target);
			i = (int) UnityEngine.Random.Range(-10F, 10F);
			Vector3 pos = transform.position;
			pos.x = (pos.x + i);
			transform.position = pos;
			animation.Play("run", PlayMode.StopAll);
			InvokeRepeating("Running2", 0, 0.03F);
		}
	}

	public virtual void  Running (){
		if (!gui_script.stopescene)
		{
			transform.Translate((Vector3.forward * Time.deltaTime) * 5);
		}
	}

	public virtual void  Running2 (){
		if (!gui_script.stopescene)
		{
			transform.Translate((Vector3.forward * Time.deltaTime) * 5);
		}
	}

	public virtual void  Attack (){
		if (!gui_script.stopescene)
		{
			// Looks up the current bullet so that Update can measure its distance.
			bullet = GameObject.FindWithTag("Bullet");
			if (Distanc < 60)
			{
				dead = true;
				Invoke("animat", 0);
				if (Distanc < 25)
				{
					animation.Play("jumpAttack", PlayMode.StopAll);
					Dam();
					audioplay();
					// Within 25 units the queued run animation is cancelled so jumpAttack keeps
					// playing.
					CancelInvoke("animat");
					CancelInvoke("Running");
					CancelInvoke("Running2");
					kill1 = true;
				}
			}
		}
	}

	public virtual void  animat (){
		if (!gui_script.stopescene)
		{
			animation.Play("run", PlayMode.StopAll);
		}
	}

	public virtual void  OnGUI (){
		if (!gui_script.stopescene)
		{
			if (kill1)
			{
				GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), tex);
			}
		}
	}

	public virtual void  devalue (){
		if (!gui_script.stopescene)
		{
			DistBull = 100;
		}
	}

	public virtual void  Dam (){
		if (!gui_script.stopescene)
		{
			// The first call only stamps the time; after that, 5 health is taken each time 0.2
			// seconds have passed, so at 3.0 the stamp is set and at 3.2 the first damage lands,
			// at most 25 per second.
			if (delay == 0)
			{
				delay = Time.time;
			}
			if (delay + 0.2F <= Time.time)
			{
				gui_script.HEALTH -= 5;
				delay = Time.time;
			}
		}
	}

	public virtual void  audioplay (){
		if (!gui_script.stopescene)
		{
			// Plays at most once per second, and only when the menu's sound button left IsSound on.
			if (live_manue.IsSound)
			{
				// The first qualifying call only stamps the time; if gui_script.kill is set, the
				// sound is stopped right after it starts.
				if (adelay == 0)
				{
					adelay = Time.time;
				}
				if (adelay + 1 <= Time.time)
				{
					Target.audio.Play();
					print("nva");
					adelay = Time.time;
					if (gui_script.kill)
					{
						Target.audio.Stop();
					}
				}
			}
		}
	}

	public virtual void  Main (){
	}

}
