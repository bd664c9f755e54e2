// Stand-in for Unity's ResourceManagement (Addressables' handles): loading here is synchronous, so a handle is done
// when it is made and a Completed handler runs at once when it is added.
using System;

namespace UnityEngine.ResourceManagement.AsyncOperations
{
	public struct AsyncOperationHandle<TObject>
	{
		readonly TObject m_result;
		internal AsyncOperationHandle(TObject result) { m_result = result; }
		public TObject Result { get { return m_result; } }
		public event Action<AsyncOperationHandle<TObject>> Completed {
			add { if (value != null) value(this); }
			// Removal is ignored here, while Unity's handle unsubscribes the handler.
			remove { }
		}
	}
}

namespace UnityEngine.ResourceManagement.ResourceProviders
{
	internal static class ResourceProvidersNamespace { }
}
