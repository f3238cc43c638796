// Stand-in for the OUYA SDK's OuyaInputManager: controller button events, sent by the host.
public class OuyaInputManager
{
	public delegate void ButtonEventHandler(OuyaSDK.OuyaPlayer player, OuyaSDK.KeyEnum button, OuyaSDK.InputAction action);

	public static class OuyaButtonEvent
	{
		static ButtonEventHandler listeners;
		public static void addButtonEventListener(ButtonEventHandler listener) => listeners += listener;
		public static void removeButtonEventListener(ButtonEventHandler listener) => listeners -= listener;
		public static void send(OuyaSDK.OuyaPlayer player, OuyaSDK.KeyEnum button, OuyaSDK.InputAction action) => listeners?.Invoke(player, button, action);
	}
}
