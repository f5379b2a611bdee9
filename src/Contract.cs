/*
 * Keeps offers in a public dictionary keyed by integer id, with helpers to add, replace, remove or
 * clear entries.
 */
using System.Collections.Generic;
using UnityEngine;
using SoccerStrikerEngine;

public class Contract
{
	public Dictionary<int, Offer> dictOffers = new Dictionary<int, Offer>();
		 
	public Contract ()
	{
	}
	 
	public void AddDictionaryEntry(int key, Offer off)
	{
		// Dictionary.Add throws if the key is already present, so use UpdateOffer to replace an
		// existing offer.
		dictOffers.Add(key, off);
	}
	 
	public void ClearAll()
	{
		Offer off;
		// Only keys 0 through 3499 are removed, so entries under any other key survive the clear.
		for (int i = 0; i < 3500; i++)
		{
			if (dictOffers.TryGetValue(i, out off))
				dictOffers.Remove(i);
		}
		
	}
	 
	public void DeleteDictionaryEntry(int key)
	{
		Offer off;
		if (dictOffers.TryGetValue(key, out off))
			dictOffers.Remove(key);
	}
	 	
	public void UpdateOffer(int key, Offer off)
	{
		Offer current;
		if (dictOffers.TryGetValue(key, out current))
		{
			dictOffers.Remove(key);
			dictOffers.Add(key, off);
		}
		else
		{
			// A missing key is only reported and the offer is not added.
			D.error("Never put into dictionary !!!");
		}
	}
	
	public void NewSeason()
	{
		
	}
}
