/*
 * Drives the AI controller against the shared Gameplay singleton and the static GameModel, with
 * side 1 as the current side. Each test builds cards and adds them to model zones. It then runs
 * the controller for a set number of seconds and checks zone counts or the game state. Finally it
 * removes what it added, so the next test starts with empty zones.
 */
using UnityEngine;
using System;
using SharpUnit;

public class AIController_Test : TestCase
{
	AIController cp;
	Gameplay game;
	
	public AIController_Test()
	{
		
	}
	
	/// <summary>
	/// Simulation mode is switched on before the side change, and TearDown switches it off again,
	/// because the singleton persists between tests.
	/// </summary>
	public override void SetUp()
	{
		cp = new AIController();
		game = Gameplay.Instance;
		game.isSimulating = true;
		GameModel.SetCurSide(1);
	}
	
	/// <summary>
	/// Undoes SetUp and also clears input blocking and returns the game to initializing, so a test
	/// that stops mid-turn leaves no state behind. One simulated second lets pending work settle
	/// before the state reset.
	/// </summary>
	public override void TearDown()
	{
		cp = null;
		GameModel.SetCurSide(0);
		game.isSimulating = false;
		game.Simulate(1);
		game.blockedInput = false;
		game.blockedInputCountdown = 0;
		game.GameStateActivate(Gameplay.GameStateType.initializing);
		game = null;
	}
	
	[Test]
	public void TestSacrificeWithFewCards()
	{
		// Preconditions: these counts are zero only if the previous test removed its cards.
		Assert.AreEqual(0, GameModel.HandCount());
		Assert.AreEqual(0, GameModel.ResourcesCount());
		ShadowEraCard c1 = new ShadowEraCard();
		c1.SetCard(49, 1);
		c1.originalOwner = 1;
		GameModel.AddHand(c1);
		game.GameStateActivate(Gameplay.GameStateType.sacrifice);
		// With one card in hand and no resources, three seconds of AI play must not sacrifice it
		// (resources stay 0, hand stays 1) and must still move the game on to the action state.
		cp.Update(3);
		Assert.AreEqual(0, GameModel.ResourcesCount());
		Assert.AreEqual(1, GameModel.HandCount());
		Assert.AreEqual((int)Gameplay.GameStateType.action, (int)game.gameState);
		GameModel.RemoveHand(c1);
	}
	
	[Test]
	public void TestCast()
	{
		ShadowEraCard h = new ShadowEraCard();
		h.SetCard(49, 1);
		GameModel.AddHand(h);
		ShadowEraCard l = new ShadowEraCard();
		l.SetCard(0, 1);
		GameModel.AddResource(l);
		GameModel.AddResource(l);
		GameModel.AddResource(l);
		game.GameStateActivate(Gameplay.GameStateType.action);
		if(GameModel.GetHero().cardNumber == 15)
		{
			// can cast Hero or Venom Orb
			Assert.AreEqual(2, game.highlightedCards.Count);
		}
		else
		{
			// can cast Venom Orb
			Assert.AreEqual(1, game.highlightedCards.Count);
		}
		// After ten seconds the AI has clicked h and the game is waiting for input. Clicking empty
		// space lets the next update finish the cast, which moves h from the hand to the allies.
		cp.Update(10);
		Assert.True(game.waitForInput);
		Assert.True(game.clickedCard == h);
		game.CardClick(null);
		cp.Update(10);
		Assert.AreEqual(0, GameModel.HandCount());
		Assert.AreEqual(1, GameModel.AlliesCount());
		GameModel.RemoveResource(l);
		GameModel.RemoveResource(l);
		GameModel.RemoveResource(l);
		GameModel.RemoveAlly(h);
	}
	
	[Test]
	public void TestAttackTarget()
	{
		ShadowEraCard attacker = new ShadowEraCard();
		attacker.SetCard(47, 1);
		attacker.SetAttack(3);
		GameModel.AddAlly(attacker);
		// Readied after being added, so GetBestAttackTarget sees an attacker that is not
		// exhausted.
		attacker.SetExhausted(false);
		ShadowEraCard enemy = new ShadowEraCard();
		enemy.SetCard(26, 0);
		GameModel.AddAlly(enemy);
		// The enemy ally is the only other card added, so it must be the chosen target.
		ShadowEraCard target = cp.GetBestAttackTarget(attacker);
		Assert.True(target == enemy);
		GameModel.RemoveAlly(attacker);
		GameModel.RemoveAlly(enemy);
	}
}
