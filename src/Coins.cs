/*
 * Keeps the player's coin balance in memory and mirrors it to PlayerPrefs under a single key. The
 * constructor loads the stored value, or starts at 999999 when no key exists. Purchases and
 * spending save the balance and then raise the static OnCoinsPurchased event.
 */
using UnityEngine;

public class Coins {
	
	public delegate void CoinsPurchased();
	public static event CoinsPurchased OnCoinsPurchased;
	
	private int coins;
	private string ppref = "MyCoins";
	
	
	
	// Constructor
	public Coins()  {
		coins = 0;
		LoadData();
	}
	
	// --- Getters & Setters
	public int GetCoins { get { return coins;} }
	
	public string GetCoinsString { get { return coins.ToString("N0");} }
	
	public void CollectCoins(int coinage) {
		coins += coinage;
		
		SaveData();
	}
	
	/// <summary>
	/// Changes only the in-memory balance; it reaches PlayerPrefs on the next SaveData call.
	/// </summary>
	public void CollectSignFee(int coinage) {
		coins += coinage;
	}
	
	public void PurchaseCoinPack(int additionalCoins) {
		coins += additionalCoins;
		
		SaveData();
		
		if(OnCoinsPurchased!=null) OnCoinsPurchased();
	}
	
	public bool SufficientFunds(int check) {
		
		if(coins < check) return false;
		else return true;
	}
	
	public void SpendCoins(int transaction) {
		coins = coins - transaction;
		
		SaveData();
		
		if(OnCoinsPurchased!=null) OnCoinsPurchased();
		
	}
	
	public void SaveData() {
		PlayerPrefs.SetInt(ppref,coins);
	}
	
	public void LoadData() {
		if(PlayerPrefs.HasKey(ppref))
			coins = PlayerPrefs.GetInt(ppref);
		else
			coins = 999999;
	}
}
