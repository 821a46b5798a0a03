/*
 * Forwards each web-service operation of the ILive contract in three styles: a blocking call, a
 * Begin/End pair in the IAsyncResult pattern, and an event-based …Async method, and all of them
 * end in the generated Channel proxy. The …Async path runs through ClientBase.InvokeAsync. A
 * private OnBegin adapter unpacks the request from an object array and calls Begin…, and a private
 * OnEnd adapter calls End… and repacks the response into an object array. A private On…Completed
 * callback then turns the base InvokeAsyncCompletedEventArgs into a typed completion event. The
 * three adapter delegates for each operation live in instance fields, built on the first …Async
 * call and reused after that.
 */
using System;
using System.ComponentModel;
using System.ServiceModel;
using System.Threading;

namespace MapSend.GroundSpeakAPI
{
	public partial class LiveClient : System.ServiceModel.ClientBase<ILive>, ILive
	{
		/// <summary>
		/// Builds the three delegates for this operation on first use, then passes them with the
		/// request to InvokeAsync, which returns at once; the response or error arrives later
		/// through the completed callback, posted via the synchronization context captured when the
		/// call starts.
		/// </summary>
		public void UpdateCacheNoteAsync(UpdateCacheNoteRequest request, object userState)
		{
			if ((this.onBeginUpdateCacheNoteDelegate == null))
			{
				this.onBeginUpdateCacheNoteDelegate = new BeginOperationDelegate(this.OnBeginUpdateCacheNote);
			}
			if ((this.onEndUpdateCacheNoteDelegate == null))
			{
				this.onEndUpdateCacheNoteDelegate = new EndOperationDelegate(this.OnEndUpdateCacheNote);
			}
			if ((this.onUpdateCacheNoteCompletedDelegate == null))
			{
				this.onUpdateCacheNoteCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateCacheNoteCompleted);
			}
			// The request is wrapped in a one-element array because InvokeAsync carries arguments
			// as object[]; the matching OnBegin adapter reads it back from index 0, so the two
			// must agree on position.
			base.InvokeAsync(this.onBeginUpdateCacheNoteDelegate, new object[] {
						request}, this.onEndUpdateCacheNoteDelegate, this.onUpdateCacheNoteCompletedDelegate, userState);
		}
		
		/// <summary>
		/// Blocking call: the calling thread waits on the channel for the reply, and any
		/// communication or fault exception propagates to the caller.
		/// </summary>
		public GetUserProfileResponse GetYourUserProfile(GetYourUserProfileRequest request)
		{
			return base.Channel.GetYourUserProfile(request);
		}
		
		/// <summary>
		/// Marked Advanced so editors that honor EditorBrowsable may hide it from completion lists;
		/// it starts the call on the channel and returns immediately, and the returned IAsyncResult
		/// must later be passed to EndGetYourUserProfile.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public System.IAsyncResult BeginGetYourUserProfile(GetYourUserProfileRequest request, System.AsyncCallback callback, object asyncState)
		{
			return base.Channel.BeginGetYourUserProfile(request, callback, asyncState);
		}
		
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public GetUserProfileResponse EndGetYourUserProfile(System.IAsyncResult result)
		{
			// Blocks until the call started by BeginGetYourUserProfile finishes, and is where a
			// fault from that call is thrown.
			return base.Channel.EndGetYourUserProfile(result);
		}
		
		/// <summary>
		/// Adapter matching BeginOperationDelegate: InvokeAsync passes the array built in
		/// GetYourUserProfileAsync, so inValues[0] is the request, and the callback and state it
		/// supplies are forwarded unchanged so completion routes back into InvokeAsync.
		/// </summary>
		private System.IAsyncResult OnBeginGetYourUserProfile(object[] inValues, System.AsyncCallback callback, object asyncState)
		{
			GetYourUserProfileRequest request = ((GetYourUserProfileRequest)(inValues[0]));
			return this.BeginGetYourUserProfile(request, callback, asyncState);
		}
		
		/// <summary>
		/// Adapter matching EndOperationDelegate; InvokeAsync catches an exception thrown here and
		/// reports it as Error on the completed event args instead of throwing it to the caller.
		/// </summary>
		private object[] OnEndGetYourUserProfile(System.IAsyncResult result)
		{
			GetUserProfileResponse retVal = this.EndGetYourUserProfile(result);
			// The one-element array becomes e.Results in OnGetYourUserProfileCompleted, with the
			// response at index 0.
			return new object[] {
						retVal};
		}
		
		/// <summary>
		/// Runs from the SendOrPostCallback that InvokeAsync posts once the call ends, so when a UI
		/// synchronization context was captured it runs on that UI thread.
		/// </summary>
		private void OnGetYourUserProfileCompleted(object state)
		{
			// When no handler is attached the completion, including any error, is dropped without notice.
			if ((this.GetYourUserProfileCompleted != null))
			{
				// state is the InvokeAsyncCompletedEventArgs built by InvokeAsync, so the cast
				// holds; its results, error, cancel flag and user state are copied into the typed
				// args.
				InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
				this.GetYourUserProfileCompleted(this, new GetYourUserProfileCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
			}
		}
		
		/// <summary>
		/// Overload with no user state; completions from overlapping calls started this way cannot
		/// be told apart by UserState.
		/// </summary>
		public void GetYourUserProfileAsync(GetYourUserProfileRequest request)
		{
			this.GetYourUserProfileAsync(request, null);
		}
		
		/// <summary>
		/// userState is handed back untouched as UserState on the completed event, letting a
		/// handler match a completion to the call that started it.
		/// </summary>
		public void GetYourUserProfileAsync(GetYourUserProfileRequest request, object userState)
		{
			if ((this.onBeginGetYourUserProfileDelegate == null))
			{
				this.onBeginGetYourUserProfileDelegate = new BeginOperationDelegate(this.OnBeginGetYourUserProfile);
			}
			if ((this.onEndGetYourUserProfileDelegate == null))
			{
				this.onEndGetYourUserProfileDelegate = new EndOperationDelegate(this.OnEndGetYourUserProfile);
			}
			if ((this.onGetYourUserProfileCompletedDelegate == null))
			{
				this.onGetYourUserProfileCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetYourUserProfileCompleted);
			}
			base.InvokeAsync(this.onBeginGetYourUserProfileDelegate, new object[] {
						request}, this.onEndGetYourUserProfileDelegate, this.onGetYourUserProfileCompletedDelegate, userState);
		}
		
		/// <summary>
		/// The members from here on repeat the GetYourUserProfile pattern for image upload,
		/// trackable logs, bookmark lists and cache status. Only the request type, the response
		/// type and the event raised differ. As above, a
		/// completion is silently dropped when no handler is attached.
		/// </summary>
		public UploadImageResponse UploadImageToGeocacheLog(UploadImageToGeocacheLogRequest request)
		{
			// Blocks for the whole exchange, so on a UI thread the window stops responding until
			// the upload reply or an exception comes back.
			return base.Channel.UploadImageToGeocacheLog(request);
		}
		
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public System.IAsyncResult BeginUploadImageToGeocacheLog(UploadImageToGeocacheLogRequest request, System.AsyncCallback callback, object asyncState)
		{
			return base.Channel.BeginUploadImageToGeocacheLog(request, callback, asyncState);
		}
		
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public UploadImageResponse EndUploadImageToGeocacheLog(System.IAsyncResult result)
		{
			return base.Channel.EndUploadImageToGeocacheLog(result);
		}
		
		private System.IAsyncResult OnBeginUploadImageToGeocacheLog(object[] inValues, System.AsyncCallback callback, object asyncState)
		{
			// Same unpacking contract as OnBeginGetYourUserProfile: index 0 must hold an
			// UploadImageToGeocacheLogRequest or the cast throws InvalidCastException.
			UploadImageToGeocacheLogRequest request = ((UploadImageToGeocacheLogRequest)(inValues[0]));
			return this.BeginUploadImageToGeocacheLog(request, callback, asyncState);
		}
		
		private object[] OnEndUploadImageToGeocacheLog(System.IAsyncResult result)
		{
			UploadImageResponse retVal = this.EndUploadImageToGeocacheLog(result);
			return new object[] {
						retVal};
		}
		
		private void OnUploadImageToGeocacheLogCompleted(object state)
		{
			// The event is read at completion time, so a handler removed before the upload
			// finishes is not called, and one added while it was in flight is.
			if ((this.UploadImageToGeocacheLogCompleted != null))
			{
				InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
				this.UploadImageToGeocacheLogCompleted(this, new UploadImageToGeocacheLogCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
			}
		}
		
		public void UploadImageToGeocacheLogAsync(UploadImageToGeocacheLogRequest request)
		{
			this.UploadImageToGeocacheLogAsync(request, null);
		}
		
		/// <summary>
		/// The delegates are cached per instance, so repeated uploads on one client reuse the same
		/// three delegate objects rather than allocating new ones.
		/// </summary>
		public void UploadImageToGeocacheLogAsync(UploadImageToGeocacheLogRequest request, object userState)
		{
			if ((this.onBeginUploadImageToGeocacheLogDelegate == null))
			{
				this.onBeginUploadImageToGeocacheLogDelegate = new BeginOperationDelegate(this.OnBeginUploadImageToGeocacheLog);
			}
			if ((this.onEndUploadImageToGeocacheLogDelegate == null))
			{
				this.onEndUploadImageToGeocacheLogDelegate = new EndOperationDelegate(this.OnEndUploadImageToGeocacheLog);
			}
			if ((this.onUploadImageToGeocacheLogCompletedDelegate == null))
			{
				this.onUploadImageToGeocacheLogCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUploadImageToGeocacheLogCompleted);
			}
			base.InvokeAsync(this.onBeginUploadImageToGeocacheLogDelegate, new object[] {
						request}, this.onEndUploadImageToGeocacheLogDelegate, this.onUploadImageToGeocacheLogCompletedDelegate, userState);
		}
		
		public CreateTrackableLogResponse CreateTrackableLog(CreateTrackableLogRequest request)
		{
			return base.Channel.CreateTrackableLog(request);
		}
		
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public System.IAsyncResult BeginCreateTrackableLog(CreateTrackableLogRequest request, System.AsyncCallback callback, object asyncState)
		{
			return base.Channel.BeginCreateTrackableLog(request, callback, asyncState);
		}
		
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public CreateTrackableLogResponse EndCreateTrackableLog(System.IAsyncResult result)
		{
			return base.Channel.EndCreateTrackableLog(result);
		}
		
		private System.IAsyncResult OnBeginCreateTrackableLog(object[] inValues, System.AsyncCallback callback, object asyncState)
		{
			CreateTrackableLogRequest request = ((CreateTrackableLogRequest)(inValues[0]));
			return this.BeginCreateTrackableLog(request, callback, asyncState);
		}
		
		private object[] OnEndCreateTrackableLog(System.IAsyncResult result)
		{
			// The response type is CreateTrackableLogResponse, and the typed event args built in
			// OnCreateTrackableLogCompleted receive it inside e.Results.
			CreateTrackableLogResponse retVal = this.EndCreateTrackableLog(result);
			return new object[] {
						retVal};
		}
		
		private void OnCreateTrackableLogCompleted(object state)
		{
			if ((this.CreateTrackableLogCompleted != null))
			{
				InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
				this.CreateTrackableLogCompleted(this, new CreateTrackableLogCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
			}
		}
		
		public void CreateTrackableLogAsync(CreateTrackableLogRequest request)
		{
			this.CreateTrackableLogAsync(request, null);
		}
		
		public void CreateTrackableLogAsync(CreateTrackableLogRequest request, object userState)
		{
			if ((this.onBeginCreateTrackableLogDelegate == null))
			{
				this.onBeginCreateTrackableLogDelegate = new BeginOperationDelegate(this.OnBeginCreateTrackableLog);
			}
			if ((this.onEndCreateTrackableLogDelegate == null))
			{
				this.onEndCreateTrackableLogDelegate = new EndOperationDelegate(this.OnEndCreateTrackableLog);
			}
			if ((this.onCreateTrackableLogCompletedDelegate == null))
			{
				this.onCreateTrackableLogCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateTrackableLogCompleted);
			}
			base.InvokeAsync(this.onBeginCreateTrackableLogDelegate, new object[] {
						request}, this.onEndCreateTrackableLogDelegate, this.onCreateTrackableLogCompletedDelegate, userState);
		}
		
		/// <summary>
		/// Request and response names differ here: a GetBookmarkListByGuidRequest yields a
		/// GetBookmarkListResponse, and OnEndGetBookmarkListByGuid packs that type.
		/// </summary>
		public GetBookmarkListResponse GetBookmarkListByGuid(GetBookmarkListByGuidRequest request)
		{
			return base.Channel.GetBookmarkListByGuid(request);
		}
		
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public System.IAsyncResult BeginGetBookmarkListByGuid(GetBookmarkListByGuidRequest request, System.AsyncCallback callback, object asyncState)
		{
			return base.Channel.BeginGetBookmarkListByGuid(request, callback, asyncState);
		}
		
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public GetBookmarkListResponse EndGetBookmarkListByGuid(System.IAsyncResult result)
		{
			return base.Channel.EndGetBookmarkListByGuid(result);
		}
		
		private System.IAsyncResult OnBeginGetBookmarkListByGuid(object[] inValues, System.AsyncCallback callback, object asyncState)
		{
			GetBookmarkListByGuidRequest request = ((GetBookmarkListByGuidRequest)(inValues[0]));
			return this.BeginGetBookmarkListByGuid(request, callback, asyncState);
		}
		
		private object[] OnEndGetBookmarkListByGuid(System.IAsyncResult result)
		{
			GetBookmarkListResponse retVal = this.EndGetBookmarkListByGuid(result);
			return new object[] {
						retVal};
		}
		
		private void OnGetBookmarkListByGuidCompleted(object state)
		{
			if ((this.GetBookmarkListByGuidCompleted != null))
			{
				InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
				this.GetBookmarkListByGuidCompleted(this, new GetBookmarkListByGuidCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
			}
		}
		
		public void GetBookmarkListByGuidAsync(GetBookmarkListByGuidRequest request)
		{
			this.GetBookmarkListByGuidAsync(request, null);
		}
		
		public void GetBookmarkListByGuidAsync(GetBookmarkListByGuidRequest request, object userState)
		{
			if ((this.onBeginGetBookmarkListByGuidDelegate == null))
			{
				this.onBeginGetBookmarkListByGuidDelegate = new BeginOperationDelegate(this.OnBeginGetBookmarkListByGuid);
			}
			if ((this.onEndGetBookmarkListByGuidDelegate == null))
			{
				this.onEndGetBookmarkListByGuidDelegate = new EndOperationDelegate(this.OnEndGetBookmarkListByGuid);
			}
			if ((this.onGetBookmarkListByGuidCompletedDelegate == null))
			{
				this.onGetBookmarkListByGuidCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetBookmarkListByGuidCompleted);
			}
			// As in the other operations, InvokeAsync receives the begin adapter, the
			// single-element argument array, the end adapter and the completed callback in that
			// order, followed by the user state.
			base.InvokeAsync(this.onBeginGetBookmarkListByGuidDelegate, new object[] {
						request}, this.onEndGetBookmarkListByGuidDelegate, this.onGetBookmarkListByGuidCompletedDelegate, userState);
		}
		
		/// <summary>
		/// Adding geocaches returns only a StatusResponse, so the blocking form and the completed
		/// event both deliver a status object rather than list contents.
		/// </summary>
		public StatusResponse AddGeocachesToBookmarkList(AddGeocachesToBookmarkListRequest request)
		{
			return base.Channel.AddGeocachesToBookmarkList(request);
		}
		
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public System.IAsyncResult BeginAddGeocachesToBookmarkList(AddGeocachesToBookmarkListRequest request, System.AsyncCallback callback, object asyncState)
		{
			return base.Channel.BeginAddGeocachesToBookmarkList(request, callback, asyncState);
		}
		
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public StatusResponse EndAddGeocachesToBookmarkList(System.IAsyncResult result)
		{
			return base.Channel.EndAddGeocachesToBookmarkList(result);
		}
		
		private System.IAsyncResult OnBeginAddGeocachesToBookmarkList(object[] inValues, System.AsyncCallback callback, object asyncState)
		{
			AddGeocachesToBookmarkListRequest request = ((AddGeocachesToBookmarkListRequest)(inValues[0]));
			return this.BeginAddGeocachesToBookmarkList(request, callback, asyncState);
		}
		
		private object[] OnEndAddGeocachesToBookmarkList(System.IAsyncResult result)
		{
			StatusResponse retVal = this.EndAddGeocachesToBookmarkList(result);
			return new object[] {
						retVal};
		}
		
		private void OnAddGeocachesToBookmarkListCompleted(object state)
		{
			if ((this.AddGeocachesToBookmarkListCompleted != null))
			{
				InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
				this.AddGeocachesToBookmarkListCompleted(this, new AddGeocachesToBookmarkListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
			}
		}
		
		public void AddGeocachesToBookmarkListAsync(AddGeocachesToBookmarkListRequest request)
		{
			this.AddGeocachesToBookmarkListAsync(request, null);
		}
		
		public void AddGeocachesToBookmarkListAsync(AddGeocachesToBookmarkListRequest request, object userState)
		{
			if ((this.onBeginAddGeocachesToBookmarkListDelegate == null))
			{
				this.onBeginAddGeocachesToBookmarkListDelegate = new BeginOperationDelegate(this.OnBeginAddGeocachesToBookmarkList);
			}
			if ((this.onEndAddGeocachesToBookmarkListDelegate == null))
			{
				this.onEndAddGeocachesToBookmarkListDelegate = new EndOperationDelegate(this.OnEndAddGeocachesToBookmarkList);
			}
			if ((this.onAddGeocachesToBookmarkListCompletedDelegate == null))
			{
				this.onAddGeocachesToBookmarkListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddGeocachesToBookmarkListCompleted);
			}
			base.InvokeAsync(this.onBeginAddGeocachesToBookmarkListDelegate, new object[] {
						request}, this.onEndAddGeocachesToBookmarkListDelegate, this.onAddGeocachesToBookmarkListCompletedDelegate, userState);
		}
		
		public GetGeocacheStatusResponse GetGeocacheStatus(GetGeocacheStatusRequest request)
		{
			// Blocking status query; like each synchronous method here it goes straight to
			// base.Channel with no caching, retry or argument checks.
			return base.Channel.GetGeocacheStatus(request);
		}
		
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public System.IAsyncResult BeginGetGeocacheStatus(GetGeocacheStatusRequest request, System.AsyncCallback callback, object asyncState)
		{
			return base.Channel.BeginGetGeocacheStatus(request, callback, asyncState);
		}
		
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public GetGeocacheStatusResponse EndGetGeocacheStatus(System.IAsyncResult result)
		{
			return base.Channel.EndGetGeocacheStatus(result);
		}
		
		private System.IAsyncResult OnBeginGetGeocacheStatus(object[] inValues, System.AsyncCallback callback, object asyncState)
		{
			GetGeocacheStatusRequest request = ((GetGeocacheStatusRequest)(inValues[0]));
			return this.BeginGetGeocacheStatus(request, callback, asyncState);
		}
		
		private object[] OnEndGetGeocacheStatus(System.IAsyncResult result)
		{
			GetGeocacheStatusResponse retVal = this.EndGetGeocacheStatus(result);
			return new object[] {
						retVal};
		}
		
		/// <summary>
		/// Each completion callback checks only its own event, so handlers for one operation never
		/// receive another operation's completion.
		/// </summary>
		private void OnGetGeocacheStatusCompleted(object state)
		{
			if ((this.GetGeocacheStatusCompleted != null))
			{
				InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
				this.GetGeocacheStatusCompleted(this, new GetGeocacheStatusCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
			}
		}
		
		public void GetGeocacheStatusAsync(GetGeocacheStatusRequest request)
		{
			this.GetGeocacheStatusAsync(request, null);
		}
		
		/// <summary>
		/// Calls for different operations on one client can overlap; each carries its own delegates
		/// and completion event, and InvokeAsync tracks each call through its own async operation.
		/// </summary>
		public void GetGeocacheStatusAsync(GetGeocacheStatusRequest request, object userState)
		{
			if ((this.onBeginGetGeocacheStatusDelegate == null))
			{
				this.onBeginGetGeocacheStatusDelegate = new BeginOperationDelegate(this.OnBeginGetGeocacheStatus);
			}
			if ((this.onEndGetGeocacheStatusDelegate == null))
			{
				this.onEndGetGeocacheStatusDelegate = new EndOperationDelegate(this.OnEndGetGeocacheStatus);
			}
			if ((this.onGetGeocacheStatusCompletedDelegate == null))
			{
				this.onGetGeocacheStatusCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetGeocacheStatusCompleted);
			}
			base.InvokeAsync(this.onBeginGetGeocacheStatusDelegate, new object[] {
						request}, this.onEndGetGeocacheStatusDelegate, this.onGetGeocacheStatusCompletedDelegate, userState);
		}
	}
}
