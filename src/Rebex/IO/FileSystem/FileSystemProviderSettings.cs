/*
 * Holds the settings for file system providers as a snapshot object kept in an AtomicReference. A
 * change never edits the current snapshot. Each setter copies the snapshot, changes the copy and
 * stores it with SetIf, whose predicate checks that the stored snapshot is still the one that was
 * copied. A snapshot built with readOnly true rejects every setter through EnsureCanWrite, and
 * AsReadOnly yields such a locked instance. A static atomic reference holds the process-wide
 * Default instance.
 */
using System;
using Rebex.IO.FileSystem;
using Rebex.Internal;

namespace Rebex.IO.FileSystem
{
	/// <summary>
	/// Holds settings of file system providers.
	/// </summary>
	internal sealed class FileSystemProviderSettings
	{
		#region Private constants, structure, common fields

		/// <summary>
		/// The process-wide default starts as a writable instance with the values from the public
		/// constructor.
		/// </summary>
		private static readonly AtomicReference<FileSystemProviderSettings> _defaultSettings = new AtomicReference<FileSystemProviderSettings>(new FileSystemProviderSettings());
		/// <summary>
		/// The current snapshot, replaced as a whole on each change. A reader of CurrentSettings
		/// therefore sees values from one snapshot.
		/// </summary>
		private readonly AtomicReference<MiscSettings> _settings = new AtomicReference<MiscSettings>();

		/// <summary>
		/// Each setter calls EnsureCanWrite before storing, so the values are fixed once IsReadOnly
		/// is true.
		/// </summary>
		private class MiscSettings
		{
			#region Private constants, structure, common fields

			private const string ExceptionMessage = "FileSystemSettings are locked.";
			private bool _enableGetLengthMethodForDirectories;
			private bool _enableGetContentMethodForDirectories;
			private bool _isLoggingEnabled;
			private bool _enableSaveContentMethodForDirectories;
			private bool _enableStrictChecks;
			private ILogWriter _logWriter;
			private bool _enableRegistrationAsDrive;
			private bool _useEntryPointsExclusiveFileSharing;
			private string _driveName;
			#endregion Private constants, structure, common fields

			#region Constructors

			/// <summary>
			/// The copy is always writable (readOnly false), whatever the lock state of the source.
			/// </summary>
			public MiscSettings(MiscSettings source)
				: this(source.EnableStrictChecks, source.EnableGetLengthMethodForDirectories, source.EnableGetContentMethodForDirectories, source.EnableSaveContentMethodForDirectories,
					source.IsLoggingEnabled, source.LogWriter, source.EnableRegistrationAsDrive, 
					source.DriveName, source.UseEntryPointsExclusiveFileSharing, false)
			{
			}

			public MiscSettings(bool enableStrictChecks, bool enableGetLengthMethodForDirectories, bool enableGetContentMethodForDirectories, 
				bool enableSaveContentMethodForDirectories, bool isLoggingEnabled, ILogWriter logWriter, bool registrationAsDrive,
				string driveName, bool useEntryPointsExclusiveFileSharing, bool readOnly)
			{
				EnableStrictChecks = enableStrictChecks;
				EnableGetLengthMethodForDirectories = enableGetLengthMethodForDirectories;
				EnableGetContentMethodForDirectories = enableGetContentMethodForDirectories;
				EnableSaveContentMethodForDirectories = enableSaveContentMethodForDirectories;
				IsLoggingEnabled = isLoggingEnabled;
				LogWriter = logWriter;
				EnableRegistrationAsDrive = registrationAsDrive;
				DriveName = driveName;
				UseEntryPointsExclusiveFileSharing = useEntryPointsExclusiveFileSharing;
				// This assignment must come last, because the setters above call EnsureCanWrite
				// and would throw if IsReadOnly were already true.
				IsReadOnly = readOnly;
			}

			#endregion Constructors

			#region Public properties, operators, constants, and enums

			public bool EnableStrictChecks
			{
				get { return _enableStrictChecks; }
				set { EnsureCanWrite(); _enableStrictChecks = value; }
			}

			public bool EnableGetLengthMethodForDirectories
			{
				get { return _enableGetLengthMethodForDirectories; }
				set { EnsureCanWrite(); _enableGetLengthMethodForDirectories = value; }
			}

			public bool EnableGetContentMethodForDirectories
			{
				get { return _enableGetContentMethodForDirectories; }
				set { EnsureCanWrite(); _enableGetContentMethodForDirectories = value; }
			}

			public bool EnableSaveContentMethodForDirectories
			{
				get { return _enableSaveContentMethodForDirectories; }
				set { EnsureCanWrite(); _enableSaveContentMethodForDirectories = value; }
			}

			public bool IsLoggingEnabled
			{
				get { return _isLoggingEnabled; }
				set { EnsureCanWrite(); _isLoggingEnabled = value; }
			}

			public ILogWriter LogWriter
			{
				get { return _logWriter; }
				set { EnsureCanWrite(); _logWriter = value; }
			}

			public bool IsReadOnly
			{
				get;
				private set;
			}

			public bool EnableRegistrationAsDrive
			{
				get { return _enableRegistrationAsDrive; }
				set { EnsureCanWrite(); _enableRegistrationAsDrive = value; }
			}

			public string DriveName
			{
				get { return _driveName; }
				// A null value is stored as an empty string, so DriveName never returns null; the
				// constructor also goes through this setter.
				set { EnsureCanWrite(); _driveName = value ?? string.Empty; }
			}

			public bool UseEntryPointsExclusiveFileSharing
			{
				get { return _useEntryPointsExclusiveFileSharing; }
				set { EnsureCanWrite(); _useEntryPointsExclusiveFileSharing = value; }
			}

			#endregion Public properties, operators, constants, and enums

			#region Public methods

			/// <summary>
			/// Ensures that the settings can be changed.
			/// </summary>
			/// <exception cref="FileSystemException">Settings are readonly.</exception>
			public void EnsureCanWrite()
			{
				if (IsReadOnly)
					throw new FileSystemException(ExceptionMessage);
			}
			#endregion Public methods
		}
		#endregion Private constants, structure, common fields

		#region Constructors

		public FileSystemProviderSettings()
		{
			// The defaults are all flags false except EnableRegistrationAsDrive, no log writer, an
			// empty drive name, and a writable snapshot.
			_settings.Set(new MiscSettings(false, false, false, false, false, null, true, string.Empty, false, false));
		}

		/// <summary>
		/// Copies every value from source, with the lock state given by readOnly; AsReadOnly uses
		/// it to build a locked copy.
		/// </summary>
		private FileSystemProviderSettings(MiscSettings source, bool readOnly)
		{
			var settings = new MiscSettings(source.EnableStrictChecks, source.EnableGetLengthMethodForDirectories, source.EnableGetContentMethodForDirectories,
				source.EnableSaveContentMethodForDirectories, source.IsLoggingEnabled, source.LogWriter, source.EnableRegistrationAsDrive,
				source.DriveName, source.UseEntryPointsExclusiveFileSharing, readOnly);
			_settings.Set(settings);
		}

		#endregion Constructors

		#region Public properties, operators, constants, and enums

		/// <summary>
		/// Each outer getter reads the current snapshot, and each outer setter goes through
		/// UpdateSettings, so on a locked instance it throws FileSystemException.
		/// </summary>
		public bool EnableGetLengthMethodForDirectories
		{
			get { return CurrentSettings.EnableGetLengthMethodForDirectories; }
			set { UpdateSettings(settings => { settings.EnableGetLengthMethodForDirectories = value; return settings; }); }
		}

		public bool EnableStrictChecks
		{
			get { return CurrentSettings.EnableStrictChecks; }
			set { UpdateSettings(settings => { settings.EnableStrictChecks = value; return settings; }); }
		}

		public bool EnableGetContentMethodForDirectories
		{
			get { return CurrentSettings.EnableGetContentMethodForDirectories; }
			set { UpdateSettings(settings => { settings.EnableGetContentMethodForDirectories = value; return settings; }); }
		}

		public bool EnableSaveContentMethodForDirectories
		{
			get { return CurrentSettings.EnableSaveContentMethodForDirectories; }
			set { UpdateSettings(settings => { settings.EnableSaveContentMethodForDirectories = value; return settings; }); }
		}

		internal bool IsLoggingEnabled
		{
			get { return CurrentSettings.IsLoggingEnabled; }
			set { UpdateSettings(settings => { settings.IsLoggingEnabled = value; return settings; }); }
		}

		public ILogWriter LogWriter
		{
			get { return CurrentSettings.LogWriter; }
			set
			{
				UpdateSettings(settings =>
				{
					settings.LogWriter = value;
					// Assigning a writer turns logging on, and assigning null turns it off, in the
					// same snapshot change.
					settings.IsLoggingEnabled = value != null;
					return settings;
				});
			}
		}

		public bool EnableRegistrationAsDrive
		{
			get { return CurrentSettings.EnableRegistrationAsDrive; }
			set { UpdateSettings(settings => { settings.EnableRegistrationAsDrive = value; return settings; }); }
		}

		public string DriveName
		{
			get { return CurrentSettings.DriveName; }
			set { UpdateSettings(settings => { settings.DriveName = value; return settings; }); }
		}

		public static FileSystemProviderSettings Default
		{
			get { return (FileSystemProviderSettings)_defaultSettings; }
			set
			{
				// A null value is ignored, so this setter never clears Default.
				if (value == null)
					return;

				_defaultSettings.Set(value);
			}
		}

		private MiscSettings CurrentSettings
		{
			get { return _settings.Value; }
		}

		#endregion Public properties, operators, constants, and enums

		#region Internal methods

		internal FileSystemProviderSettings AsReadOnly()
		{
			// An instance that is already locked is returned unchanged. Otherwise the locked copy
			// is a separate object, and later changes to this instance do not reach it.
			if (!_settings.Value.IsReadOnly)
				return new FileSystemProviderSettings(_settings.Value, true);

			return this;
		}

		private void UpdateSettings(Func<MiscSettings, MiscSettings> update)
		{
			// The lock is checked on the stored snapshot before copying it. The copy constructor
			// always makes a writable copy, so without this check a read-only instance could still
			// be changed.
			while (true)
			{
				MiscSettings current = CurrentSettings;
				current.EnsureCanWrite();
				var updated = new MiscSettings(current);
				updated = update.Invoke(updated);
				// The candidate is stored only if the stored snapshot is still the same reference as
				// current. For example, if two threads both copy snapshot A and the first stores B,
				// the second thread's predicate sees B, not A, and it copies B and tries again.
				if (_settings.SetIf(updated, (existing, candidate) => ReferenceEquals(existing, current)))
					return;
			}
		}

		#endregion Internal methods
	}
}
