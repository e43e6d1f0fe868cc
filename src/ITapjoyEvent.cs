/*
 * Callback contract for Tapjoy events: send success or failure, content ready with a status code,
 * content appearing or disappearing, and requested actions.
 */
using UnityEngine;

public interface ITapjoyEvent  {

		void SendEventSucceeded(TapjoyEvent tapjoyEvent, bool contentIsAvailable);
		void SendEventFailed(TapjoyEvent tapjoyEvent, string error);

		void ContentIsReady(TapjoyEvent tapjoyEvent, int status);

		void ContentDidAppear(TapjoyEvent tapjoyEvent);
		void ContentDidDisappear(TapjoyEvent tapjoyEvent);
		void DidRequestAction(TapjoyEvent tapjoyEvent, TapjoyEventRequest tapjoyEventRequest);

}
