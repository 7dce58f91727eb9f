/*
 * Shares one Randomizer over min and max through Instance, and exposes its draws, its reset, its
 * last block and its remaining-number check.
 */
using UnityEngine;
using EduUtils.GameUtil;

public class SoccerRandomnes : MonoBehaviour {
	public int min;
	public int max;

	private Randomizer teamRandomnes;
	private static SoccerRandomnes _instance;
	
	public static SoccerRandomnes Instance
	{
		get
		{
			return _instance;
		}
	}

	public int GetRandomNumber()
	{
		return this.teamRandomnes.getRandom();
	}

	public void ResetRandomnes()
	{
		this.teamRandomnes.randomRule.Reset();
	}
	
	public void Awake()
	{
		if (_instance != null && _instance != this) { 
			Destroy(this.gameObject); 
		} else { 
			_instance = this; 
		} 
		
		// Built after the singleton check, so min and max must already hold their values when
		// Awake runs; a duplicate also builds one before it is destroyed.
		this.teamRandomnes = new Randomizer(this.min, this.max);
	}

	public int lastBlock
	{
		get { return this.teamRandomnes.randomRule.getLastBlock(); }
	}

	public bool hasNumbersLeft
	{
		get { return this.teamRandomnes.randomRule.hasNumbersLeft(); }
	}
}
