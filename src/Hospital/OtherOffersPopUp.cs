/*
 * Shows a scrollable list of pharmacy offers that other players have advertised, and lets the
 * player jump to the advertiser's hospital. Open hands over from the pharmacy pop-up, blocks
 * camera input and subscribes to the pharmacy's page-refresh state. It then either fetches offers
 * for the first time or updates the cached list. Both paths queue the card rebuild as an engine
 * task before RefreshOffers replaces every card under content. Exit must undo the camera block and
 * the subscription that Open adds, and Update keeps the countdown text current while a page
 * refresh is unavailable.
 */
using DynamoDBGalroren;
using I2.Loc;
using Nightingale;
using SimpleUI;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Pharmacy;

namespace Hospital
{ 
    public class OtherOffersPopUp : UIElement
    {

        /// <summary>
        /// Parent of the offer cards; every child here is destroyed and recreated on each refresh.
        /// </summary>
        public Transform content;
        /// <summary>
        /// Card prefab cloned once per offer; AddSingleOffer and MarkSold address its children by
        /// index (1, 2, 4, 5, 6/0, 9), so reordering the prefab's children breaks filling.
        /// </summary>
        public GameObject OtherPlayerOffer;
        public ScrollRect ScrollPanel;

        [SerializeField]
        private GameObject PageRefreshButton;

        [SerializeField]
        private GameObject PageRefreshSpeedUpButton;

        [SerializeField]
        private TextMeshProUGUI counter;

        [Header("This should be greater than 6!")]
        public int OffersPerPage;

        public void Open()
        {
            base.Open(true, false);


            UIController.get.PharmacyPopUp.Exit(true, false, true);
            // Exit clears this flag again, so each Open needs a matching Exit to give input back.
            ReferenceHolder.Get().engine.MainCamera.BlockUserInput = true;

            var ph = ReferenceHolder.Get().Pharmacy;

            // Subscribing first and then calling the handler once makes the buttons match the
            // current state immediately; Exit removes the handler, so opening twice without Exit
            // would register it twice.
            ph.OnPageRefreshStateChanged += OnRefreshStateChange;
            OnRefreshStateChange(ph.IsPageRefreshAvaiable);

            // A null list means no fetch has happened yet, so a full RefreshOrders runs; otherwise
            // ActualizeOrders updates the existing list. The failure callback is empty, so on
            // failure the cards stay as they were.
            if ( ReferenceHolder.Get().Pharmacy.offers == null ) // if we didn't yet fetched offers, then fetch if
                ReferenceHolder.Get().Pharmacy.RefreshOrders(
                    () =>
                    {
                        // The rebuild is queued on the engine rather than run inside the fetch
                        // callback, so cards are created and destroyed from the engine's task
                        // queue.
                        ReferenceHolder.Get().engine.AddTask(new global::IsoEngine.EngineController.MainThreadTask(() =>
                        {
                            RefreshOffers(ReferenceHolder.Get().Pharmacy.offers);
                        }));
                    },
                    () =>
                    {

                    }
                );
            else
            {
                ReferenceHolder.Get().Pharmacy.ActualizeOrders(() =>
                {
                    ReferenceHolder.Get().engine.AddTask(new global::IsoEngine.EngineController.MainThreadTask( () =>
                    {
                        RefreshOffers(ReferenceHolder.Get().Pharmacy.offers);
                    }));
                });
            }

            NotificationCenter.Instance.PharmacyOffersClicked.Invoke(new PharmacyOffersClickedEventArgs(null));
        }

        public void Exit()
        {
            base.Exit(true, false, true);
            ReferenceHolder.Get().engine.MainCamera.BlockUserInput = false;
            ReferenceHolder.Get().Pharmacy.OnPageRefreshStateChanged -= OnRefreshStateChange;
        }

        /// <summary>
        /// Exactly one of the two buttons is visible: true shows the refresh button, false shows
        /// the speed-up button together with the countdown.
        /// </summary>
        void OnRefreshStateChange(bool state)
        {
            PageRefreshButton.SetActive(state);
            PageRefreshSpeedUpButton.SetActive(!state);
            counter.gameObject.SetActive(!state);
        }

        /// <summary>
        /// Always performs a full fetch, whatever the refresh state; failures are ignored and the
        /// existing cards stay.
        /// </summary>
        public void SpeedUpAndRefresh()
        {
            var ph = ReferenceHolder.Get().Pharmacy;

            ph.RefreshOrders(
                    () =>
                    {
                        ReferenceHolder.Get().engine.AddTask(new global::IsoEngine.EngineController.MainThreadTask(() =>
                        {
                            // Reads offers from the captured pharmacy reference after the fetch
                            // has completed.
                            RefreshOffers(ph.offers);
                        }));
                    },
                    () =>
                    {

                    }
                );
        }

        public void SpeedUp()
        {
            ReferenceHolder.Get().Pharmacy.SpeedUpPageRefresh();
        }

        private void RefreshOffers(List<PharmacyOrderAdvertised> offers)
        {
            // Destroy is deferred to the end of the frame, so the old cards still exist while the
            // new ones are appended after them.
            foreach ( Transform t in content )
            {
                Destroy(t.gameObject);
            }
            foreach (var offer in offers)
            {
                AddSingleOffer(offer);

            }

        }

        private void AddSingleOffer ( PharmacyOrderAdvertised offer )
        {
            // Instantiated without a parent; it is attached to content at the end of this method.
            GameObject newOffer = GameObject.Instantiate(OtherPlayerOffer);
            Transform t = newOffer.transform;



            // Child 1 receives a fixed literal rather than data from the offer.
            t.GetChild(1).GetComponent<TextMeshProUGUI>().text = "TO USUNĄĆ";
            t.GetChild(2).GetComponent<TextMeshProUGUI>().text = ResourcesHolder.Get().GetNameForCure(offer.medicine);
            
            t.GetChild(4).GetComponent<Image>().sprite = ResourcesHolder.Get().GetSpriteForCure (offer.medicine);
            // For example, an amount of 3 gives "x3".
            t.GetChild(5).GetComponent<TextMeshProUGUI>().text = "x" + offer.amount.ToString();
            t.GetChild(6).GetChild (0).GetComponent<TextMeshProUGUI>().text = offer.pricePerUnit.ToString();
            // Child 9 is the sold marker; MarkSold switches on the same child.
            t.GetChild(9).gameObject.SetActive (offer.bought);
            // add listener to visit

            Offer tempOffer = new Offer(offer, newOffer);
            // The click closes this pop-up first, which unblocks input and unsubscribes, then
            // visits the advertiser by UserID and reports the visit as a social action.
            newOffer.GetComponent<Button>().onClick.AddListener(() =>
            {
                Exit();

                VisitingController.Instance.Visit(tempOffer.Order.UserID, false);

                UpsightController.instance.ReportSocialAction(UpsightSocialAction.VisitFromPharmacy);
            });

            // SetParent keeps the world transform by default, which changes the local scale, so
            // the scale is reset to one afterwards.
            t.SetParent(content);
            t.localScale = Vector3.one;
        }

        /// <summary>
        /// Reverses Open's hand-off by closing this list and reopening the pharmacy pop-up.
        /// </summary>
        public void ReturnToPharmacy()
        {
            Exit();
            UIController.get.PharmacyPopUp.Open(false);
        }


        /// <summary>
        /// Pairs an advertised order with its card so that handlers can later update that card.
        /// </summary>
        private class Offer
        {
            public PharmacyOrderAdvertised Order;
            public GameObject Card;

           

            public Offer ( PharmacyOrderAdvertised o, GameObject c)
            {
                Order = o;
                Card = c;
               
            }

        }

        /// <summary>
        /// We have made that button as good as nonexisitng
        /// </summary>
        /// <param name="order"></param>
        private void MarkSold (Offer order)
        {
            // Removing the listeners stops a sold card from starting a visit.
            order.Card.GetComponent<Button>().onClick.RemoveAllListeners();
           
                order.Card.transform.GetChild(9).gameObject.SetActive(true);
        }

        /// <summary>
        /// Coins are checked against pricePerUnit. Tank-elixir medicines must fit tank storage and
        /// all others must fit elixir storage. On success, the coins are removed before the network
        /// purchase, and the purchase either delivers the medicine and marks the card sold or
        /// refunds the coins. A full store shows a message and StorageFullPopUp, flagged true for
        /// tank and false for elixir.
        /// </summary>
        private void Buy(Offer order)
        {

            if ( GameState.Get().CoinAmount >= order.Order.pricePerUnit )
            {

                    if (order.Order.medicine.IsMedicineForTankElixir())
                    {

                        if (GameState.Get().CanAddAmountForTankStorage(order.Order.amount))
                        {

                             // Deducted before the request is sent; the failure delegate adds back
                             // the same amount.
                             GameState.Get().RemoveCoins(order.Order.pricePerUnit, UpsightEconomySource.PharmacyItemPurchased, true);
                            PharmacyDynamoConnector.Instance.BuyAdvertisedOrder(order.Order, 

                            delegate
				            {
                                GameState.Get().AddResource(order.Order.medicine, order.Order.amount, false, UpsightEconomySource.PharmacyBuy);
                                MarkSold(order);
                            },

                            delegate(System.Exception exception)
				            {
					            Debug.Log("network exception occured: " + exception.Message);
                                GameState.Get().AddCoins(order.Order.pricePerUnit, UpsightEconomySource.PharmacyRefund, true);
                             });

                             }


                        else
                        {
                            // sorry, pieniądze nie uleczą Twojej chciwości, a na fizyczne ciało
                            // w fizycznym magazynie po prostu brak miejsca
                            MessageController.instance.ShowMessage(47);
                            UIController.get.StorageFullPopUp.Open(true);
                        }
                    }
                    else
                    {
                        // Same flow as the tank branch, but checked against elixir storage.
                        if (GameState.Get().CanAddAmountForElixirStorage(order.Order.amount))
                        {
                             GameState.Get().RemoveCoins(order.Order.pricePerUnit, UpsightEconomySource.PharmacyItemPurchased, true);
                            PharmacyDynamoConnector.Instance.BuyAdvertisedOrder(order.Order, 

                            delegate
				            {
                                GameState.Get().AddResource(order.Order.medicine, order.Order.amount, false, UpsightEconomySource.PharmacyBuy );
                                MarkSold(order);
                            },

                            delegate(System.Exception exception)
				            {
					            Debug.Log("network exception occured: " + exception.Message);
                                   GameState.Get().AddCoins(order.Order.pricePerUnit, UpsightEconomySource.PharmacyRefund, true);
                             });

                            }


                        else
                        {
                                // sorry, pieniądze nie uleczą Twojej chciwości, a na fizyczne ciało
                                // w fizycznym magazynie po prostu brak miejsca
                                MessageController.instance.ShowMessage(9);
                            UIController.get.StorageFullPopUp.Open(false);
                        }


                    }
            }
            else
			{
				// sorry
				MessageController.instance.ShowMessage(0);

			}
        }


        private void Update ( )
        {
            // Runs every frame only while a refresh is unavailable; the null check lets the pop-up
            // work without a counter assigned.
            if ( counter != null && !ReferenceHolder.Get().Pharmacy.IsPageRefreshAvaiable )
            {
                var time = TimeSpan.FromSeconds(ReferenceHolder.Get().Pharmacy.TimeTillPageRefresh);
                // For example, 3725 seconds gives "1h 2m 5s".
                counter.text = string.Format("{0}h {1}m {2}s", time.Hours, time.Minutes, time.Seconds);
            }
        }

    }
}
