// Stand-in for Plugin.InAppBilling (the app store's billing service, not served by the registry).
// It answers as a store does for a player who has paid nothing: connected, no purchases, and every
// purchase attempt Failed. Only a test's own call to RecordPurchase adds a purchase.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Plugin.InAppBilling.Abstractions
{
	public enum ItemType
	{
		InAppPurchase,
		Subscription
	}

	public enum PurchaseState
	{
		Purchased,
		Canceled,
		Refunded,
		Purchasing,
		Failed,
		Restored,
		Deferred,
		PaymentPending,
		Unknown
	}

	public class InAppBillingPurchase
	{
		public string Id { get; set; }

		public string ProductId { get; set; }

		public PurchaseState State { get; set; }

		public string Payload { get; set; }
	}

	public class InAppBillingPurchaseException : Exception
	{
		public InAppBillingPurchaseException(string message) : base(message)
		{
		}
	}
}

namespace Plugin.InAppBilling
{
	using Plugin.InAppBilling.Abstractions;

	public class InAppBilling
	{
		readonly List<InAppBillingPurchase> purchases = new List<InAppBillingPurchase>();

		public bool IsConnected { get; private set; }

		public Task<bool> ConnectAsync(ItemType itemType = ItemType.InAppPurchase)
		{
			IsConnected = true;
			return Task.FromResult(true);
		}

		public Task DisconnectAsync()
		{
			IsConnected = false;
			return Task.CompletedTask;
		}

		public Task<IEnumerable<InAppBillingPurchase>> GetPurchasesAsync(ItemType itemType)
		{
			return Task.FromResult<IEnumerable<InAppBillingPurchase>>(purchases.ToList());
		}

		/// <summary>
		/// Answers an owned product as purchased; anything else fails, as nothing is paid here.
		/// </summary>
		public Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType, string payload)
		{
			var owned = purchases.FirstOrDefault(p => p.ProductId == productId);
			return Task.FromResult(owned ?? new InAppBillingPurchase { Id = Guid.NewGuid().ToString(), ProductId = productId, State = PurchaseState.Failed, Payload = payload });
		}

		/// <summary>
		/// For tests only: records a paid purchase of the product, as a store would after payment.
		/// </summary>
		public void RecordPurchase(string productId)
		{
			purchases.Add(new InAppBillingPurchase { Id = Guid.NewGuid().ToString(), ProductId = productId, State = PurchaseState.Purchased });
		}

		/// <summary>
		/// For tests only: forgets every recorded purchase, so the store answers unpaid again.
		/// </summary>
		public void ClearPurchases()
		{
			purchases.Clear();
		}
	}

	public static class CrossInAppBilling
	{
		public static bool IsSupported => true;

		public static InAppBilling Current { get; } = new InAppBilling();
	}
}
