using System;

namespace BelriMex
{
	/// <summary>
	/// Splits cleanup into managed and unmanaged steps that derived classes override. This class
	/// declares no finalizer.
	/// </summary>
	public abstract class DisposableObject : IDisposable
	{

		/// <summary>
		/// Standard interface for IDisposeable.
		/// </summary>
		public void Dispose()
		{
			// Suppressing finalization after the call means a finalizer added in a derived class
			// does not run again once Dispose has finished.
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Dispose of the object.
		/// </summary>
		/// <param name="disposing">Indentifies if this object is disposing or being finalized.</param>
		protected void Dispose(bool disposing)
		{
			// DisposeManaged runs only when disposing is true. DisposeUnmanaged always runs, and
			// it runs after DisposeManaged.
			if (disposing)
			{
				DisposeManaged();
			}
			DisposeUnmanaged();
		}

		/// <summary>
		/// Informs derived classes to dispose of all managed resources.
		/// </summary>
		protected virtual void DisposeManaged() { }

		/// <summary>
		/// Informs derived classes to dispose of unmanaged resources.
		/// </summary>
		protected virtual void DisposeUnmanaged(){}
	}
}
