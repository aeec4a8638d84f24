/*
 * Wraps the cross-platform in-app billing plugin to test the store connection, to check whether a
 * product is already owned, and to buy a product while showing localized alert dialogs. Each
 * method first checks that billing is supported on the device and returns false otherwise, so
 * false means both "no" and "could not tell". WasItemPurchased uses CheckPurchaseConnection as a
 * probe before it queries purchases. The query and the purchase close the connection in finally
 * blocks. Unexpected errors are sent to App Center Crashes rather than rethrown.
 */
using Microsoft.AppCenter.Crashes;
using Plugin.InAppBilling;
using Plugin.InAppBilling.Abstractions;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Yatzy.Services
{
    public class YatzyIAP
    {
        /// <summary>
        /// Probes the store by connecting and then disconnecting at once; the result is true only
        /// when the connect succeeds and the disconnect completes without throwing.
        /// </summary>
        public async Task<bool> CheckPurchaseConnection()
        {
            if(CrossInAppBilling.IsSupported)
            {
                var billing = CrossInAppBilling.Current;
                try
                {
                    var connected = await billing.ConnectAsync();
                    if (connected == false)
                    {
                        return false;
                    }
                    await billing.DisconnectAsync();
                    return true;
                }
                catch(Exception ex)
                {
                    // A failure in either the connect or the disconnect is logged and reported as
                    // not connected.
                    Crashes.TrackError(ex);
                    return false;
                }   
            }
            return false;
        }
        /// <summary>
        /// Returns true only when the store lists an in-app purchase whose ProductId equals
        /// productId under case-sensitive string equality.
        /// </summary>
        public async Task<bool> WasItemPurchased(string productId)
        {
            if (CrossInAppBilling.IsSupported)
            {
                var billing = CrossInAppBilling.Current;
                try
                {
                    if (await CheckPurchaseConnection() == false)
                    {
                        return false;
                    }
                    var purchases = await billing.GetPurchasesAsync(ItemType.InAppPurchase);
                    // Comparing the nullable result with true makes a null purchases collection
                    // count as not purchased.
                    if ((purchases?.Any(p => p.ProductId == productId)) == true)
                    {
                        return true;
                    }                        
                    return false;

                }
                catch (InAppBillingPurchaseException)
                {
                    // Store-specific purchase errors are treated as not owned and are not logged
                    // to Crashes.
                    return false;
                }
                catch (Exception ex)
                {
                    Crashes.TrackError(ex);
                    return false;
                }
                finally
                {
                    // Runs on every path inside the try, including the early return after a failed
                    // probe.
                    await billing.DisconnectAsync();
                }
            }
            return false;
        }

        /// <summary>
        /// Buys productId as an in-app purchase, passes payload to the store, and shows an alert
        /// for each outcome; it returns true only for the Purchased state.
        /// </summary>
        public async Task<bool> PurchaseItem(string productId, string payload)
        {
            string noPurchaseTitle = Resources.AppResources.NoPurchaseMade;
            // Joins two localized lines and a support contact line, with a blank line between
            // each.
            string noPurchaseMessage = Resources.AppResources.NoCharge1 + "\n\n" + Resources.AppResources.NoCharge2 + "\n\n http://support.example/contact-us";
            string okay = Resources.AppResources.Okay;

            if (CrossInAppBilling.IsSupported)
            {
                var billing = CrossInAppBilling.Current;
                // Declared outside the try so the catch blocks can tell whether the store returned
                // a purchase before the error; the no-purchase alert is shown only when it did
                // not.
                InAppBillingPurchase purchase = null;
                try
                {
                    var connected = await billing.ConnectAsync(ItemType.InAppPurchase);
                    if (connected == false)
                    {
                        var status = Resources.AppResources.UnableToConnect;
                        var tryAgain = Resources.AppResources.IfStillUnable;
                        await Application.Current.MainPage.DisplayAlert(status, tryAgain, okay);
                        return false;
                    }
                    purchase = await billing?.PurchaseAsync(productId, ItemType.InAppPurchase, payload);
                    if (purchase.State == PurchaseState.Failed)
                    {
                        await Application.Current.MainPage.DisplayAlert(noPurchaseTitle, noPurchaseMessage, okay);
                        return false;
                    }
                    // Any state other than Failed or Purchased falls through to the final return
                    // false with no alert.
                    if (purchase.State == PurchaseState.Purchased)
                    {
                        var status = Resources.AppResources.ThankYou;
                        var thanks = Resources.AppResources.Approved1 + "\n\n" + Resources.AppResources.Approved2 + "\n\n http://support.example/contact-us";
                        await Application.Current.MainPage.DisplayAlert(status, thanks, okay);
                        return true;
                    }



                }
                catch (InAppBillingPurchaseException purchaseException)
                {
                    // An error thrown by PurchaseAsync itself leaves purchase null, so the user
                    // sees the no-charge alert; this exception is not sent to Crashes.
                    if (purchase == null)
                    {
                        await Application.Current.MainPage.DisplayAlert(noPurchaseTitle, noPurchaseMessage, okay);
                    }
                    return false;
                }
                catch (Exception ex)
                {
                    if (purchase == null)
                    {
                        await Application.Current.MainPage.DisplayAlert(noPurchaseTitle, noPurchaseMessage, okay);
                    }
                    Crashes.TrackError(ex);
                    return false;
                }                   
                finally
                {
                    // Runs only after any alert in the try or catch has been awaited, so the
                    // disconnect comes after the user dismisses the dialog.
                    await billing.DisconnectAsync();
                }
            }
            return false;
        }
    }
}
