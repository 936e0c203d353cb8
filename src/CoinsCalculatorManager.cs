/*
 * Computes a coin reward. Each true flag adds 5, and each rupee and each kill adds 5. Example:
 * level completed, new record, no trophy, 3 rupees and 2 kills give 5+5+15+10 = 35.
 */
using UnityEngine;

public class CoinsCalculatorManager
{
	public const int LevelCompletedCoinValue = 5;
	public const int RupeeTakenCoinValue = 5;
	public const int NewRecordCoinValue = 5;
	public const int EnemyKilledCoinValue = 5;
	public const int StealthThropyCoinValue = 5;
	
	public CoinsCalculatorManager()
	{
		
	}
	
  	public static int GetCoinsTaken(bool iLevelCompleted, int iRupeeTaken, bool iNewRecord, int iEnKilled, bool iStealthThropy)
	{
		int iCoins = 0;
		if(iLevelCompleted)
			iCoins += LevelCompletedCoinValue;
		if(iNewRecord)
			iCoins += NewRecordCoinValue;
		if(iStealthThropy)			 	
			iCoins += StealthThropyCoinValue;
		
		iCoins += iRupeeTaken * 			RupeeTakenCoinValue;
		iCoins += iEnKilled * 				EnemyKilledCoinValue;
		
		return iCoins;
	}
}
