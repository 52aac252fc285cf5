/*
 * Carries the details of a problem met during a transfer to an event handler. It receives the
 * handler's answer through SelectedAction and NewName, which are the only publicly settable
 * members. PossibleActions holds the allowed reactions as a flag combination of fefja, which
 * IsActionPossible tests and EnsureValidAction enforces. EnsureValidName checks a new name against
 * InvalidChars. The constructor fills every field and then proposes a NewName from the source item
 * when the fefja.jmxcg reaction is allowed.
 */
using Rebex.IO;
using System;
namespace galnovex
{
    internal class TransferProblemArgs : EventArgs
    {
        private Exception exception;
        private TransferAction action;
        private TransferProblemType problemType;
        private string remotePath;
        private LocalItem localItem;
        private string localPath;
        private FileSystemItem remoteItem;
        private fefja possibleActions;
        private char[] invalidChars;
        private ChecksumAlgorithm? checksumAlgorithm;
        private object userState;
        public Exception Exception
        {
            get
            {
                return exception;
            }
            private set
            {
                exception = value;
            }
        }


        public TransferAction Action
        {
            get
            {
                return action;
            }
            private set
            {
                action = value;
            }
        }


        public TransferProblemType ProblemType
        {
            get
            {
                return problemType;
            }
            private set
            {
                problemType = value;
            }
        }


        public string RemotePath
        {
            get
            {
                return remotePath;
            }
            private set
            {
                remotePath = value;
            }
        }


        public LocalItem LocalItem
        {
            get
            {
                return localItem;
            }
            private set
            {
                localItem = value;
            }
        }


        public string LocalPath
        {
            get
            {
                return localPath;
            }
            private set
            {
                localPath = value;
            }
        }


        public FileSystemItem RemoteItem
        {
            get
            {
                return remoteItem;
            }
            private set
            {
                remoteItem = value;
            }
        }


        public fefja PossibleActions
        {
            get
            {
                return possibleActions;
            }
            private set
            {
                possibleActions = value;
            }
        }

        public char[] InvalidChars
        {
            get
            {
                return invalidChars;
            }
            private set
            {
                invalidChars = value;
            }
        }


        public ChecksumAlgorithm? ChecksumAlgorithm
        {
            get
            {
                return checksumAlgorithm;
            }
            private set
            {
                checksumAlgorithm = value;
            }
        }


        public object UserState
        {
            get
            {
                return userState;
            }
            private set
            {
                userState = value;
            }
        }



        /// <summary>
        /// These setters accept any value. Checks happen only when a caller runs EnsureValidAction
        /// or EnsureValidName.
        /// </summary>
        fefja selectedAction;
        string newName;
        public fefja SelectedAction
        {
            get { return selectedAction; }
            set { selectedAction = value; }
        }


        public string NewName
        {
            get { return newName; }
            set { newName = value; }
        }

        #region Helpers
        /// <summary>
        /// Enum.IsDefined accepts only values equal to a named member, so a flag combination that
        /// matches no named member is rejected here even if each of its flags is possible.
        /// actionText appears only in the exception messages.
        /// </summary>
        public void EnsureValidAction(fefja action, string actionText)
        {
            if (!Enum.IsDefined(typeof(fefja), action))
            {
                throw new ArgumentException(vsbil.yaxws("The specified value ({0}) is not a valid action.", new object[]
				{
					actionText
				}), "value");
            }
            if (!IsActionPossible(action))
            {
                throw new InvalidOperationException(vsbil.yaxws("The specified action ({0}) cannot be selected in the current state.  Use the PossibleActions property or the IsActionPossible method to determine whether an action is possible.", new object[]
				{
					actionText
				}));
            }
        }

        /// <summary>
        /// Rejects null with ArgumentNullException, and rejects an empty string or any character
        /// from InvalidChars with ArgumentException. The reported parameter name is "value" in
        /// every case.
        /// </summary>
        public void EnsureValidName(string value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value", "Path cannot be null.");
            }
            if (value.Length == 0)
            {
                throw new ArgumentException("Path cannot be empty.", "value");
            }
            // IndexOfAny throws ArgumentNullException when InvalidChars was given as null to the
            // constructor.
            if (value.IndexOfAny(InvalidChars) >= 0)
            {
                throw new ArgumentException(vsbil.yaxws("NewName '{0}' contains one or more invalid characters.", new object[]
				{
					value
				}), "value");
            }
        }
        #endregion

        /// <summary>
        /// sourceItem is not stored and serves only to propose NewName. PossibleActions must be
        /// assigned before the check below, because IsActionPossible reads it.
        /// </summary>
        internal TransferProblemArgs(FileSystemItem sourceItem, Exception exception, TransferAction action, TransferProblemType problemType, string remotePath, LocalItem localItem, string localPath, FileSystemItem remoteItem, fefja selectedAction, fefja possibleActions, char[] invalidChars, ChecksumAlgorithm? checksumAlgorithm, object userState)
        {
            Exception = exception;
            Action = action;
            ProblemType = problemType;
            RemotePath = remotePath;
            LocalItem = localItem;
            LocalPath = localPath;
            RemoteItem = remoteItem;
            SelectedAction = selectedAction;
            PossibleActions = possibleActions;
            InvalidChars = invalidChars;
            ChecksumAlgorithm = checksumAlgorithm;
            UserState = userState;

            if (IsActionPossible(fefja.jmxcg) && sourceItem != null)
            {
                // Pre-filled so that a handler selecting fefja.jmxcg already has a name. The value
                // is mkxrc.rmjfh applied to the source item's name.
                NewName = mkxrc.rmjfh(sourceItem.Name);
            }
        }




        /// <summary>
        /// True when every bit of action is also set in PossibleActions. With PossibleActions
        /// 0b0110, action 0b0010 masks to 0b0010 and gives true, action 0b0011 masks to 0b0010 and
        /// gives false, and action 0 always gives true.
        /// </summary>
        public bool IsActionPossible(fefja action)
        {
            return (action & PossibleActions) == action;
        }
    }
}
