/*
 * Base for file system providers that answer interface lookups and disposal first for themselves
 * and then for child components. A subclass publishes its children by overriding
 * GetChildInterfaces and adds its own cleanup by overriding Dispose(bool). Dispose runs the
 * assigned DisposeAction if there is one; otherwise it calls FuncDispose. FuncDispose runs
 * Dispose(true) at most once, and Dispose(true) disposes every child that exposes IDisposable.
 */
using System;
using System.Collections.Generic;
using Rebex.Internal;

namespace Rebex.IO.FileSystem
{
	/// <summary>
	/// Provides a common base for file system providers.
	/// </summary>
	internal abstract class FileSystemProvider : IExtensibleInterface, IDisposable
	{
		#region Private constants, types, common fields

		/// <summary>
		/// Set only by FuncDispose after Dispose(true) has returned, which turns later FuncDispose
		/// calls into no-ops.
		/// </summary>
		private bool _disposed;
		private Action _disposeAction;

		#endregion Private constants, types, common fields

		#region Constructors

		/// <summary>
		/// Creates a new instance of the FileSystemProvider class.
		/// </summary>
		protected FileSystemProvider()
		{
			_disposed = false;
		}

		#endregion Constructors

		#region Public properties, operators, constants, and enums

		/// <summary>
		/// When set, Dispose calls this delegate instead of FuncDispose, so the delegate decides
		/// whether the default child disposal runs at all.
		/// </summary>
		internal Action DisposeAction
		{
			get { return _disposeAction; }
			set { _disposeAction = value; }
		}

		#endregion Public properties, operators, constants, and enums

		#region Public methods

		/// <summary>
		/// Creates a <see cref="FileSystemProvider"/> for the specified directory.
		/// </summary>
		/// <param name="directoryPath">Path of the directory.</param>
		/// <returns>New instance of <see cref="FileSystemProvider"/>.</returns>
		public abstract FileSystemProvider CreateChildFileSystem(NodePath directoryPath);

		/// <summary>
		/// Performs defined dispose action if exists else use default dispose.
		/// </summary>
		public void Dispose()
		{
			// The delegate is read into a local once, so the null check and the call use the same
			// delegate.
			var disposeAction = DisposeAction;
			if (disposeAction != null)
			{
				disposeAction.Invoke();
			}
			else
			{
				this.FuncDispose();
			}
		}

		#endregion Public methods

		#region Additional IExtensibleInterface methods

		/// <summary>
		/// Attempts to get an interface of the specified type.
		/// </summary>
		/// <typeparam name="TInterface">The interface type.</typeparam>
		/// <returns>Interface of the requested type, or null if interface not found.</returns>
		TInterface IExtensibleInterface.GetInterface<TInterface>()
		{
			// The provider itself takes priority over any child that offers the same interface.
			TInterface value = this as TInterface;
			if (value == null)
				value = this.GetInterfaceFromChildren<TInterface>();
			return value;
		}

		/// <summary>
		/// By default there are no children, so lookups match only the provider itself and
		/// DisposeChildren does nothing.
		/// </summary>
		internal virtual IEnumerable<IExtensibleInterface> GetChildInterfaces()
		{
			return new IExtensibleInterface[0];
		}

		#endregion	Additional	IExtensibleInterface	methods

		#region Internal methods

		internal Unit FuncDispose()
		{
			if (_disposed)
				return Unit.Value;

			// The flag is set only after Dispose(true) returns, so if a child throws, _disposed
			// stays false and a later call runs the disposal again.
			Dispose(true);
			GC.SuppressFinalize(this);
			_disposed = true;
			return Unit.Value;
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
				DisposeChildren();
		}

		/// <summary>
		/// Children are asked in enumeration order, and the first non-null answer wins; later
		/// children are not queried.
		/// </summary>
		private TInterface GetInterfaceFromChildren<TInterface>() where TInterface : class
		{
			foreach (IExtensibleInterface child in GetChildInterfaces())
			{
				TInterface value = child.GetInterface<TInterface>();
				if (value != null)
					return value;
			}
			return null;
		}

		private void DisposeChildren()
		{
			foreach (IExtensibleInterface child in GetChildInterfaces())
			{
				IDisposable disposable = child.GetInterface<IDisposable>();
				// A child whose lookup resolves back to this provider is skipped, so Dispose does
				// not re-enter this instance before _disposed is set.
				if (disposable != null && !ReferenceEquals(disposable, this))
					disposable.Dispose();
			}
		}

		#endregion Internal methods
	}
}
