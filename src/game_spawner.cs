/*
 * Spawns a random enemy prefab at its own position every Timer seconds while its renderer is off
 * camera and the Zombies pref is below MaxZombies. The ZombiesModifier pref raises the cap and
 * shortens both the spawn interval and the cap-growth period. Every _spawnerUpTime seconds the cap
 * grows by 5.
 */
using UnityEngine;

public class game_spawner : MonoBehaviour
{
	public GameObject[] Enemies;
	public float Timer = 10;
	public float RealTimer = 10;
	public int MaxZombies = 40;

	float _spawnerUpTime = 120;
	float _spawnerTimer;

	Renderer _r;
	Transform _t;

	float _zombieMod;

	void Start()
	{
		_t = transform;
		_r = GetComponent<Renderer>();

		// A stored 0 is treated as unset and replaced with 1.
		if(PlayerPrefs.GetFloat("ZombiesModifier") == 0)
		{
			PlayerPrefs.SetFloat("ZombiesModifier", 1f);
		}

		_zombieMod = PlayerPrefs.GetFloat("ZombiesModifier");
		// With a modifier of 1.5, the cap goes from 40 to 60, the growth period from 120 to 80
		// seconds, and Timer from 10 to about 6.67.
		MaxZombies = Mathf.FloorToInt(MaxZombies * _zombieMod);
		_spawnerUpTime /= _zombieMod;
		Timer /= _zombieMod;
	}

	void Update()
	{
		RealTimer -= Time.deltaTime;

		if (Input.GetKey(KeyCode.C) && Input.GetKeyDown(KeyCode.P))
		{
			RealTimer = 0;
		}

		// While the spawner is visible, RealTimer keeps falling below zero, and a spawn happens on
		// the first frame it is out of view.
		if (RealTimer <= 0 && !_r.isVisible)
		{
			Spawn();
		}
		_spawnerTimer += Time.deltaTime;
		if (_spawnerTimer >= _spawnerUpTime)
		{
			MaxZombies += 5;
			_spawnerTimer = 0;
		}
	}

	void Spawn()
	{
		RealTimer = Timer;
		if (PlayerPrefs.GetInt("Zombies") < MaxZombies)
		{
			Instantiate(Enemies[Random.Range(0, Enemies.Length)], _t.position, Quaternion.identity);
			// Each spawn shortens the interval by 0.1 times the modifier until Timer is no longer
			// above 3.
			if (Timer > 3)
			{
				Timer -= 0.1f * _zombieMod;
			}
		}
	}
}
