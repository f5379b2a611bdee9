/*
 * Drives the store and pro-licence screens through a HostFixture, checking the coin pot, the
 * pop-up boxes and the colour of the pro button. Purchases are only completed while
 * GoogleBilling's static paid flag is set. Each test sets it just around one buy click and resets
 * it in finally, so it does not outlast the click even if the click throws. Without it a buy ends
 * in the failure box and the balance is left unchanged. Click runs a button's onClick delegates
 * directly.
 */
using Prime31;
using SoccerStrikerEngine;
using UnityEngine;
using Xunit;

public class StoreTests
{
	static SSEngine Engine { get { return GameObject.Find("SSEngine").GetComponent<SSEngine>(); } }

	static void Click(string button) { EventDelegate.Execute(GameObject.Find(button).GetComponent<UIButton>().onClick); }

	static Color ProButton { get { return GameObject.Find("proLicense").GetComponent<UIButton>().defaultColor; } }

	[Fact]
	public void CoinPotShowsTheBalanceAndAgainAfterACoinChange()
	{
		using (HostFixture f = new HostFixture()) {
			// The pot uses thousands separators: spending 1000 takes 999,999 to 998,999.
			Assert.Contains("coinPot/coins: 999,999", f.Run("scene Store", "show"));
			Engine.myCoins.SpendCoins(1000);
			Assert.Contains("coinPot/coins: 998,999", f.Run("show"));
		}
	}

	[Fact]
	public void CoinPackShowsItsProductAndBuyEndsUnpaidInTheFailureMessage()
	{
		using (HostFixture f = new HostFixture()) {
			string shown = f.Run("scene Store", "call coinPot.onClickTapCoins", "show");
			Assert.Contains("CoinPack2/header: 50,000 Coins", shown);
			Assert.Contains("CoinPack2/body: [texture coinpack2a]", shown);
			Assert.Contains("CoinPack2/price: $2.99", shown);

			Click("CoinPack2/buy");
			shown = f.Run("frames 1", "show");
			Assert.Contains("OKButton/header: iTunes & App Store", shown);
			Assert.Contains("OKButton/message: Payment not completed", shown);
			// The failed payment leaves the balance where it was.
			Assert.Contains("coinPot/coins: 999,999", shown);

			Click("OKButton/ok");
			Assert.DoesNotContain("ProPanel", f.Run("frames 1", "show"));
		}
	}

	[Fact]
	public void CompletedCoinPackCreditsTheCoinsAndRefreshesThePot()
	{
		using (HostFixture f = new HostFixture()) {
			f.Run("scene Store", "call coinPot.onClickTapCoins");
			GoogleBilling.paid = true;
			try { Click("CoinPack3/buy"); }
			finally { GoogleBilling.paid = false; }
			string shown = f.Run("frames 1", "show");
			// CoinPack3 adds 150,000: 999,999 + 150,000 = 1,149,999, both on screen and in the
			// MyCoins pref.
			Assert.Contains("coinPot/coins: 1,149,999", shown);
			Assert.DoesNotContain("ProPanel", shown);
			Assert.Equal(1149999, PlayerPrefs.GetInt("MyCoins"));
		}
	}

	// A career whose club is in no champions' competition (the first offer), at the competition menu and its pro button.
	static SSEngine CareerAtCompetitionMenu(HostFixture f)
	{
		// The offers must exist first, since the new game's arguments come from the first one.
		f.Run("call SSEngine.GenerateTransferOffers");
		Offer o = Engine.xfers.offers[0];
		f.Run("call SSEngine.InitialiseNewGame " + o.iConf + " " + o.iCountry + " " + o.iLeague + " 0 2", "scene CompetitionMenu");
		return Engine;
	}

	// Whether a qualifying group that he is not in is listed.
	static bool OtherGroupListed(SSEngine e)
	{
		// Per the tests below, this returns false before a completed purchase and true after one.
		return e.interContinental[1].PrintLeagueTableQualifying(1, 0, e.myCareer.MyInternationalID(), e.internationalTeams, e.proLicense);
	}

	[Fact]
	public void ProLicenseIsAnsweredUnpaidAndItsGatesStayClosed()
	{
		using (HostFixture f = new HostFixture()) {
			// A licence key written into the prefs by hand opens nothing.
			PlayerPrefs.SetInt("ProLicense", 1);
			// The session is restarted so that the key written by hand is in the prefs when the
			// game loads.
			new HostSession(f.DataPath);
			SSEngine e = CareerAtCompetitionMenu(f);
			// Grey at 0.4 marks the button while he has no licence.
			Assert.Equal(new Color(0.4f, 0.4f, 0.4f, 1f), ProButton);
			string shown = f.Run("call proLicense.onClickPro", "show");
			Assert.Contains("GoPro/header: Pro License", shown);
			Assert.Contains("GoPro/body: View every competition", shown);
			Assert.Contains("GoPro/price: $1.99", shown);

			Click("GoPro/buy");
			// One box, the failure, which stays until its OK.
			shown = f.Run("frames 2", "show");
			Assert.Contains("OKButton/message: Payment not completed", shown);
			// Splitting on "/message:" gives exactly two parts only when one box shows a message.
			Assert.Equal(2, shown.Split("/message:").Length);
			Assert.False(e.proLicense.hasProLicense);
			Assert.Equal(new Color(0.4f, 0.4f, 0.4f, 1f), ProButton);

			f.Run("call OKButton.onClickDestroy");
			// With the box closed, asking for CLKO stays on CompetitionMenu, and LoadCL answers
			// with the not-allowed box.
			shown = f.Run("scene CLKO", "show");
			Assert.Contains("CLKO opens from CompetitionMenu", shown);
			Assert.Contains("scene: CompetitionMenu", shown);
			Assert.Contains("OKButton/message: " + Localization.Get("CLNotAllowed"), f.Run("call CompetitionMenu.LoadCL", "show"));
			Assert.False(OtherGroupListed(e));
			// The box's OK calls the menu back by name: it brightens the pro button.
			Click("OKButton/ok");
			Assert.Equal(Color.white, ProButton);
		}
	}

	[Fact]
	public void CompletedProLicenseTurnsTheButtonWhiteAndOpensTheGates()
	{
		using (HostFixture f = new HostFixture()) {
			SSEngine e = CareerAtCompetitionMenu(f);
			f.Run("call proLicense.onClickPro");
			GoogleBilling.paid = true;
			try { Click("GoPro/buy"); }
			finally { GoogleBilling.paid = false; }
			f.Run("frames 1");
			Assert.True(e.proLicense.hasProLicense);
			Assert.Equal(Color.white, ProButton);
			Assert.True(OtherGroupListed(e));

			Assert.Contains("OKButton/message: Thank you for buying the Pro License!", f.Run("call proLicense.onClickPro", "show"));
			// Once he has the licence, tapping pro shows the thanks box and no GoPro offer, and
			// LoadCL opens the table.
			Assert.Null(GameObject.Find("GoPro"));
			Assert.Contains("scene: CLTable", f.Run("call CompetitionMenu.LoadCL", "show"));
		}
	}
}
