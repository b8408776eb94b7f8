/*
 * Exercises the Gameplay state machine, dealing, drawing, casting, input blocking and the
 * click-to-show card animation, against a singleton and a static GameModel that persist across
 * tests. Tests advance time explicitly, with game.Simulate for everything or game.Update for a
 * single card, so tween and state changes are checked at chosen moments. CleanupDeal is the shared
 * reset: it returns both sides' hands to their decks and puts the game back into initializing.
 * Tests that deal or draw call it themselves, and TearDown calls it again.
 */
using UnityEngine;
using System.Collections.Generic;
using SharpUnit;
using System;

public class Gameplay_Test : TestCase
{
    Gameplay game;

    public Gameplay_Test()
    {

    }

    public override void SetUp()
    {
        game = Gameplay.Instance;
    }

    public override void TearDown()
    {
        // Input flags are cleared before CleanupDeal, so its own state changes are not held up by
        // a blocked-input countdown left by a test.
        game.blockedInput = false;
        game.blockedInputCountdown = 0;
        CleanupDeal();
        game = null;
    }

    /// <summary>
    /// Returns every hand card of both sides to that side's deck and resets the game to
    /// initializing, leaving hands at 0 and deck counts as they were before dealing.
    /// </summary>
    public void CleanupDeal()
    {
        for (int side = 0; side < 2; ++side)
        {
            // GameModel calls act on the current side, so the side must be switched before reading
            // that side's hand and deck.
            GameModel.SetCurSide(side);
            while (GameModel.HandCount() > 0)
            {
                ShadowEraCard c = GameModel.GetHand(0);
                // Added to the deck before leaving the hand, so DeckCount below already includes
                // this card. With 23 cards in the deck, for example, the card is placed at deck
                // position 24.
                GameModel.AddDeck(c);
                GameModel.RemoveHand(c);
                if (c.gameObject != null)
                {
                    // Stops any running tween first; otherwise an unfinished deal animation would
                    // move the card away from the deck spot set here.
                    sTween.stop(c.gameObject);
                    Vector3 loc = Playmat.DeckLocation(side, GameModel.DeckCount());
                    c.gameObject.transform.position = loc;
                    // Rotation is reset before the 180-degree turn about the forward axis, so the
                    // final orientation is the same whatever angle the card had in hand.
                    c.gameObject.transform.rotation = Quaternion.identity;
                    c.gameObject.transform.Rotate(Vector3.forward * 180);
                }
            }
        }

        // Simulating one step after unblocking, and again after switching to initializing, lets
        // each change take effect before the next test reads the state.
        game.blockedInput = false;
        game.blockedInputCountdown = 0;
        game.Simulate(1);
        GameModel.SetCurSide(0);
        game.GameStateActivate(Gameplay.GameStateType.initializing);
        game.Simulate(1);
    }

    [Test]
    public void TestInit()
    {
        Assert.NotNull(GameModel.GetDeck(0));
        // Both decks must hold at least 30 cards after initialization.
        Assert.True(GameModel.DeckCount() >= 30);
        Assert.NotNull(GameModel.GetEnemyDeck(0));
        Assert.True(GameModel.EnemyDeckCount() >= 30);
    }

    [Test]
    public void TestShuffleCards()
    {
        for(int i = 0; i < 2; ++i)              // for each player
        {
            List<int> deck = game.cards[i];      // grab reference to the cards before shuffling
            game.ShuffleCards();
            // List.Equals compares references, so this passes only when ShuffleCards leaves a
            // different list object in game.cards[i].
            Assert.False(deck.Equals(game.cards[i]));
        }
    }

    [Test]
    public void TestCreateObjects()
    {
        Assert.NotNull(GameModel.GetHero());
        Assert.NotNull(GameModel.GetEnemyHero());
        Assert.True(GameModel.DeckCount() > 3);
        Assert.True(GameModel.EnemyDeckCount() > 3);
        // Heroes are placed at the fixed playmat spot for their side, 0 for the player and 1 for
        // the enemy.
        Assert.AreEqual(Playmat.HeroLocation(0), GameModel.GetHero().gameObject.transform.position);
        Assert.AreEqual(Playmat.HeroLocation(1), GameModel.GetEnemyHero().gameObject.transform.position);
    }

    [Test]
    public void TestDeal()
    {
        int deckBefore = GameModel.DeckCount();
        int handBefore = GameModel.HandCount();
        Assert.AreEqual(0, handBefore);
        int edeckBefore = GameModel.EnemyDeckCount();
        int ehandBefore = GameModel.EnemyHandCount();
        Assert.AreEqual(0, ehandBefore);
        // Dealing for ten simulated seconds moves seven cards from each deck into each hand. For
        // example, a 30-card deck ends at 23 with a hand of 7.
        game.GameStateActivate(Gameplay.GameStateType.dealing);
        game.Simulate(10);
        Assert.AreEqual(7, GameModel.HandCount());
        Assert.AreEqual(deckBefore - 7, GameModel.DeckCount());
        Assert.AreEqual(7, GameModel.EnemyHandCount());
        Assert.AreEqual(edeckBefore - 7, GameModel.EnemyDeckCount());
        // CleanupDeal must restore the player's deck to its exact count before dealing.
        CleanupDeal();
        Assert.AreEqual(0, GameModel.HandCount());
        Assert.AreEqual(deckBefore, GameModel.DeckCount());
    }

    [Test]
    public void TestCardClick()
    {
        ShadowEraCard card = GameModel.GetHero();
        Vector3 cardPos = card.gameObject.transform.position;
        // The first click moves the card to its show position under a parent, so its local
        // position is compared. The second click returns it to its old world position and detaches
        // it. Update(card, 2) runs that card's tween long enough to finish.
        game.CardClick(card);
        game.Update(card, 2);
        Assert.AreEqual(CameraControl.GetShowCardPos(card), card.gameObject.transform.localPosition);
        Assert.False(card.gameObject.transform.parent == null);
        game.CardClick(card);
        game.Update(card, 2);
        Assert.AreEqual(cardPos, card.gameObject.transform.position);
        Assert.True(card.gameObject.transform.parent == null);
    }

    [Test]
    public void TestIsMoving()
    {
        ShadowEraCard card = GameModel.GetHero();
        Vector3 cardPos = card.gameObject.transform.position;
        // A one-second move with no delay: after 0.5 s it is still running, and after 2 more
        // seconds it has finished.
        sTween.moveTo(card.gameObject, 1, 0, Vector3.zero);
        game.Update(card, 0.5f);
        Assert.True(game.IsMoving(card));
        game.Update(card, 2);
        Assert.False(game.IsMoving(card));

        // A zero-duration move back restores the hero's original position, so later tests find it
        // where they expect.
        sTween.moveTo(card.gameObject, 0, 0, cardPos);
        game.Update(card, 2);
        Assert.False(game.IsMoving(card));
        Assert.AreEqual(cardPos, card.gameObject.transform.position);
    }

    [Test]
    public void TestCardClickOnDifferentCard()
    {
        ShadowEraCard card = GameModel.GetHero();
        Vector3 cardPos = card.gameObject.transform.position;
        game.CardClick(card);               // move first card
        game.Update(card, 2);
        ShadowEraCard enemyHero = GameModel.GetEnemyHero();
        // Clicking a second card while the first is shown sends the first back home, detached, and
        // shows the second in its place.
        game.CardClick(enemyHero);          // move enemy card before moving first back
        game.Update(card, 2);
        game.Update(enemyHero, 2);
        Assert.AreEqual(cardPos, card.gameObject.transform.position);
        Assert.True(card.gameObject.transform.parent == null);
        Assert.AreEqual(CameraControl.GetShowCardPos(enemyHero), enemyHero.gameObject.transform.localPosition);
        Assert.False(enemyHero.gameObject.transform.parent == null);
        // Hides the enemy hero again so it is not left parented after the test.
        game.CardClick(enemyHero);
        game.Update(enemyHero, 2);
        Assert.True(enemyHero.gameObject.transform.parent == null);
    }

    [Test]
    public void TestCardClickOnDeck()
    {
        // A card still in the deck does not move when clicked.
        ShadowEraCard card = GameModel.GetDeck(0);
        Vector3 pos = card.gameObject.transform.position;
        game.CardClick(card);
        game.Update(card, 2);
        Assert.AreEqual(pos, card.gameObject.transform.position);
    }

    [Test]
    public void TestCardClickWhileMoving()
    {
        ShadowEraCard card = GameModel.GetHero();
        Vector3 cardPos = card.gameObject.transform.position;
        game.CardClick(card);
        // A second click 0.2 s into the outward move does not reverse it; the card still finishes
        // at the show position.
        game.Update(card, 0.2f);
        game.CardClick(card);
        game.Update(card, 2);
        Assert.AreEqual(CameraControl.GetShowCardPos(card), card.gameObject.transform.localPosition);
        game.CardClick(null);
        game.Update(card, 2);
        Assert.AreEqual(cardPos, card.gameObject.transform.position);
    }

    [Test]
    public void TestCardClickWhileMovingAway()
    {
        ShadowEraCard card = GameModel.GetHero();
        Vector3 cardPos = card.gameObject.transform.position;
        game.CardClick(card);
        game.Update(card, 2);
        // A click 0.2 s into the return move does not bring the card back to the show position; it
        // still ends at its original spot.
        game.CardClick(card);
        game.Update(card, 0.2f);
        game.CardClick(card);
        game.Update(card, 2);
        Assert.AreEqual(cardPos, card.gameObject.transform.position);
    }

    [Test]
    public void TestClickOutside()
    {
        ShadowEraCard card = GameModel.GetHero();
        Vector3 cardPos = card.gameObject.transform.position;
        game.CardClick(card);
        game.Update(card, 2);
        // A null click, meaning a click outside any card, hides the shown card.
        game.CardClick(null);
        game.Update(card, 2);
        Assert.AreEqual(cardPos, card.gameObject.transform.position);
    }

    [Test]
    public void TestClickOutsideWhenNothing()
    {
        // Only NullReferenceException is turned into a failure here; any other exception thrown by
        // the null click is left to propagate.
        try
        {
            game.CardClick(null);
        }
        catch (NullReferenceException)
        {
            Assert.True(false, "Caught System.NullReferenceException!");
        }
    }

    [Test]
    public void TestGameStateDeal()
    {
        // The game starts in initializing. It reaches dealing within 3 simulated seconds, and 6
        // more seconds finish the seven-card deal and leave it waiting.
        Assert.AreEqual((int)Gameplay.GameStateType.initializing, (int)game.gameState);
        game.Simulate(3);
        Assert.AreEqual((int)Gameplay.GameStateType.dealing, (int)game.gameState);
        game.Simulate(6);
        Assert.AreEqual(7, GameModel.HandCount());
        Assert.AreEqual((int)Gameplay.GameStateType.waiting, (int)game.gameState);
        CleanupDeal();
    }

    [Test]
    public void TestGameStateSacrificeGlow()
    {
        ShadowEraCard card = GameModel.GetDeck(0);
        GameModel.AddHand(card);
        game.GameStateActivate(Gameplay.GameStateType.sacrifice);
        // Entering sacrifice highlights the hand cards and ends in waiting; going back to
        // initializing turns the highlight off again.
        Assert.AreEqual((int)Gameplay.GameStateType.waiting, (int)game.gameState);
        Transform highlight = card.gameObject.transform.Find("Highlight");
        Assert.True(highlight.gameObject.active);
        GameModel.RemoveHand(card);
        game.GameStateActivate(Gameplay.GameStateType.initializing);
        Assert.False(highlight.gameObject.active);
    }

    [Test]
    public void TestDrawPhase()
    {
        Assert.AreEqual(0, GameModel.HandCount());
        game.GameStateActivate(Gameplay.GameStateType.draw);
        // The draw state draws exactly one card.
        Assert.AreEqual(1, GameModel.HandCount());
        CleanupDeal();
    }

    [Test]
    public void TestDrawWhenHandFull()
    {
        for (int i = 0; i < 7; ++i)     // draw for the first 7 turns
        {
            // Seven draws fill an empty hand to the limit of 7.
            game.Draw(0);
        }
        Assert.AreEqual(7, GameModel.HandCount());
        int deckBefore = GameModel.DeckCount();
        // Drawing with a full hand takes nothing, so both the hand and the deck keep their counts.
        game.Draw(0);                   // draw for the 8th turn
        Assert.AreEqual(7, GameModel.HandCount()); // no change
        Assert.AreEqual(deckBefore, GameModel.DeckCount());
        CleanupDeal();
    }

    [Test]
    public void TestDrawUntapsCards()
    {
        ShadowEraCard card = new ShadowEraCard();
        card.SetCard(-1, 0);    // tapped
        GameModel.AddResource(card);
        // Entering the draw state turns the tapped resource (-1) back into an untapped one (0).
        game.GameStateActivate(Gameplay.GameStateType.draw);
        Assert.AreEqual(0, card.cardNumber);    // untapped card
        GameModel.RemoveResource(card);
        CleanupDeal();
    }

    [Test]
    public void TestCastHighlighting()
    {
        ShadowEraCard card = new ShadowEraCard();
        card.SetCard(0, 0);     // add in 3 mana
        GameModel.AddResource(card);
        GameModel.AddResource(card);
        GameModel.AddResource(card);
        ShadowEraCard costOne = new ShadowEraCard();
        costOne.SetCard(71, 0); // cost 1 card
        GameModel.AddHand(costOne);
        ShadowEraCard costFour = new ShadowEraCard();
        costFour.SetCard(75, 0);// cost 4 card
        GameModel.AddHand(costFour);
        game.GameStateActivate(Gameplay.GameStateType.action);
        // In testing mode these two checks are skipped; only the cost-one card must be
        // highlighted.
        if (!game.isTesting)
        {
            Assert.AreEqual(3, game.availableMana);
        }
        Assert.True(costOne.isHighlighted);
        if (!game.isTesting)
        {
            Assert.False(costFour.isHighlighted);
        }

        GameModel.RemoveResource(card);
        GameModel.RemoveResource(card);
        GameModel.RemoveResource(card);
        GameModel.RemoveHand(costOne);
        GameModel.RemoveHand(costFour);
        game.GameStateActivate(Gameplay.GameStateType.initializing);
    }

    [Test]
    public void TestCast()
    {
        game.isSimulating = true;
        ShadowEraCard card = new ShadowEraCard();
        card.SetCard(0, 0);     // add in 3 mana
        GameModel.AddResource(card);
        GameModel.AddResource(card);
        GameModel.AddResource(card);
        ShadowEraCard costOne = new ShadowEraCard();
        costOne.SetCard(49, 0); // cost 1 card
        GameModel.AddHand(costOne);
        game.GameStateActivate(Gameplay.GameStateType.action);
        // The assertion reads the same object that was passed to AddResource, so Cast is expected
        // to mark that object tapped (-1), empty the hand and add an exhausted ally.
        game.Cast(costOne);
        Assert.AreEqual(-1, card.cardNumber);   // one resource used up
        Assert.AreEqual(0, GameModel.HandCount());  // one card in hand casted
        Assert.AreEqual(1, GameModel.AlliesCount());
        Assert.True(costOne.isExhausted);
        // Two simulated seconds let the cast animations finish before the cards are removed.
        game.Simulate(2);

        GameModel.RemoveResource(card);
        GameModel.RemoveResource(card);
        GameModel.RemoveResource(card);
        GameModel.RemoveAlly(costOne);
        game.GameStateActivate(Gameplay.GameStateType.initializing);
        game.isSimulating = false;
    }

    [Test]
    public void TestBlockInput()
    {
        // While input is blocked, clicking the hero must not move it, even after 3 simulated
        // seconds.
        game.BlockInput(true);
        Vector3 pos = GameModel.GetHero().gameObject.transform.position;
        game.CardClick(GameModel.GetHero());
        game.Simulate(3);
        Assert.AreEqual(pos, GameModel.GetHero().gameObject.transform.position);
        game.BlockInput(false);
        CleanupDeal();
    }

    [Test]
    public void TestWaitForInput()
    {
        // With waitForInput set, a click is used as the awaited input: the hero stays put and the
        // flag is cleared.
        game.waitForInput = true;
        Vector3 pos = GameModel.GetHero().gameObject.transform.position;
        Assert.AreEqual(Playmat.HeroLocation(0), pos);
        game.CardClick(GameModel.GetHero());
        game.Simulate(3);
        Assert.AreEqual(pos, GameModel.GetHero().gameObject.transform.position);
        Assert.False(game.waitForInput);
        CleanupDeal();
    }

}
