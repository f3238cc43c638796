// Stand-in for the OUYA SDK's OuyaSDK: its listeners, a store that answers unpaid, and the console's events.
using System;
using System.Collections.Generic;

public static class OuyaSDK
{
	public interface IMenuButtonUpListener { void OuyaMenuButtonUp(); }
	public interface IMenuAppearingListener { void OuyaMenuAppearing(); }
	public interface IPauseListener { void OuyaOnPause(); }
	public interface IResumeListener { void OuyaOnResume(); }

	public interface IGetProductsListener
	{
		void OuyaGetProductsOnSuccess(List<Product> products);
		void OuyaGetProductsOnFailure(int errorCode, string errorMessage);
		void OuyaGetProductsOnCancel();
	}

	public interface IPurchaseListener
	{
		void OuyaPurchaseOnSuccess(Product product);
		void OuyaPurchaseOnFailure(int errorCode, string errorMessage);
		void OuyaPurchaseOnCancel();
	}

	public interface IGetReceiptsListener
	{
		void OuyaGetReceiptsOnSuccess(List<Receipt> receipts);
		void OuyaGetReceiptsOnFailure(int errorCode, string errorMessage);
		void OuyaGetReceiptsOnCancel();
	}

	public class Product { public string identifier; }
	public class Receipt { public string identifier; }
	public enum KeyEnum { BUTTON_O, BUTTON_U, BUTTON_Y, BUTTON_A, BUTTON_LB, BUTTON_RB, BUTTON_LT, BUTTON_RT, BUTTON_DPAD_LEFT, BUTTON_DPAD_RIGHT }
	public enum InputAction { KeyDown, KeyUp }
	public enum OuyaPlayer { player1 }

	static class Listeners<T>
	{
		public static List<T> all = new List<T>();
	}

	static void Tell<T>(Action<T> call) { foreach (T listener in Listeners<T>.all.ToArray()) call(listener); }

	public static void registerMenuButtonUpListener(IMenuButtonUpListener l) => Listeners<IMenuButtonUpListener>.all.Add(l);
	public static void unregisterMenuButtonUpListener(IMenuButtonUpListener l) => Listeners<IMenuButtonUpListener>.all.Remove(l);
	public static void registerMenuAppearingListener(IMenuAppearingListener l) => Listeners<IMenuAppearingListener>.all.Add(l);
	public static void unregisterMenuAppearingListener(IMenuAppearingListener l) => Listeners<IMenuAppearingListener>.all.Remove(l);
	public static void registerPauseListener(IPauseListener l) => Listeners<IPauseListener>.all.Add(l);
	public static void unregisterPauseListener(IPauseListener l) => Listeners<IPauseListener>.all.Remove(l);
	public static void registerResumeListener(IResumeListener l) => Listeners<IResumeListener>.all.Add(l);
	public static void unregisterResumeListener(IResumeListener l) => Listeners<IResumeListener>.all.Remove(l);
	public static void registerGetProductsListener(IGetProductsListener l) => Listeners<IGetProductsListener>.all.Add(l);
	public static void unregisterGetProductsListener(IGetProductsListener l) => Listeners<IGetProductsListener>.all.Remove(l);
	public static void registerPurchaseListener(IPurchaseListener l) => Listeners<IPurchaseListener>.all.Add(l);
	public static void unregisterPurchaseListener(IPurchaseListener l) => Listeners<IPurchaseListener>.all.Remove(l);
	public static void registerGetReceiptsListener(IGetReceiptsListener l) => Listeners<IGetReceiptsListener>.all.Add(l);
	public static void unregisterGetReceiptsListener(IGetReceiptsListener l) => Listeners<IGetReceiptsListener>.all.Remove(l);

	// The store: nothing here is paid for, so no receipts come back and no purchase goes through.
	public static void requestReceiptList()
	{
		Console.WriteLine("OuyaSDK: receipts requested");
		Tell<IGetReceiptsListener>(l => l.OuyaGetReceiptsOnSuccess(new List<Receipt>()));
	}

	public static void requestPurchase(string identifier) =>
		Tell<IPurchaseListener>(l => l.OuyaPurchaseOnFailure(402, identifier + " is not paid"));

	// The console's own events, sent by the host.
	public static void menuButtonUp() => Tell<IMenuButtonUpListener>(l => l.OuyaMenuButtonUp());
	public static void menuAppearing() => Tell<IMenuAppearingListener>(l => l.OuyaMenuAppearing());
	public static void pause() => Tell<IPauseListener>(l => l.OuyaOnPause());
	public static void resume() => Tell<IResumeListener>(l => l.OuyaOnResume());
}
