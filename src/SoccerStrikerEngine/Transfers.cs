/*
 * Keeps the transfer offers and saves or loads them as plain lines. SaveData writes a count, then
 * ten lines per offer, and LoadData reads them back in exactly that order, so the two must change
 * together.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace SoccerStrikerEngine
{
	/// <summary>
	/// The transfer offers on the table, as ContractOffer pages through them.
	/// </summary>
	public class Transfers
	{
		public const int maxOffers = 5;

		public List<Offer> offers = new List<Offer>();

		/// <summary>
		/// The club id, the terms and the gamble of each offer; the rest is rebuilt from the club.
		/// </summary>
		public void SaveData(StreamWriter writer)
		{
			writer.WriteLine(offers.Count);
			for (int i = 0; i < offers.Count; i++)
			{
				writer.WriteLine(offers[i].teamID);
				writer.WriteLine(offers[i].wageOffer);
				writer.WriteLine(offers[i].winbonus);
				writer.WriteLine(offers[i].contract);
				writer.WriteLine(offers[i].transferFee);
				writer.WriteLine(offers[i].signingFee);
				// The bonus values go on one line separated by ';'. LoadData splits them and
				// writes each value back by index into the arrays of the rebuilt offer.
				writer.WriteLine(string.Join(";", offers[i].goalbonusGamble));
				writer.WriteLine(offers[i].goalbonusOfferIndex);
				writer.WriteLine(offers[i].gambledGoalBonus);
				writer.WriteLine(offers[i].inCLS + ";" + offers[i].inCLQ + ";" + offers[i].inEL);
			}
		}

		public void LoadData(StreamReader reader, List<Club> clubs, WorldLeagues worldLeagues, Career career)
		{
			// Clearing first means a load replaces the current offers instead of adding to them.
			offers.Clear();
			int count = Int32.Parse(reader.ReadLine());
			for (int i = 0; i < count; i++)
			{
				Offer offer = new Offer();
				// The saved club id indexes clubs directly. The saved terms are assigned after
				// Make, so they are the values the offer keeps.
				offer.Make(clubs[Int32.Parse(reader.ReadLine())], worldLeagues, career.reputation, career.HasAClub());
				offer.wageOffer = Int32.Parse(reader.ReadLine());
				offer.winbonus = Int32.Parse(reader.ReadLine());
				offer.contract = Int32.Parse(reader.ReadLine());
				offer.transferFee = Int32.Parse(reader.ReadLine());
				offer.signingFee = Int32.Parse(reader.ReadLine());
				string[] gamble = reader.ReadLine().Split(';');
				for (int j = 0; j < gamble.Length; j++)
				{
					offer.goalbonusGamble[j] = Int32.Parse(gamble[j]);
					offer.goalbonusFormatted[j] = offer.goalbonusGamble[j].ToString("N0");
				}
				offer.goalbonusOfferIndex = Int32.Parse(reader.ReadLine());
				offer.gambledGoalBonus = Boolean.Parse(reader.ReadLine());
				// The three competition flags share one line, read back as entries 0, 1 and 2.
				string[] entry = reader.ReadLine().Split(';');
				offer.inCLS = Boolean.Parse(entry[0]);
				offer.inCLQ = Boolean.Parse(entry[1]);
				offer.inEL = Boolean.Parse(entry[2]);
				offers.Add(offer);
			}
		}
	}
}
