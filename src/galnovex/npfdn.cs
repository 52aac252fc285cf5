/*
 * Wraps an optional inner ILogWriter so every message carries a default source type and thread id
 * and is filtered against the inner writer's level. While a hiding scope is open, Verbose payloads
 * are logged without their bytes. Child writers made by the factory methods keep a reference to
 * this object and go through its private WriteText and WriteData, so they share its inner writer,
 * level and hiding flag. A child may swap in its own type and thread, prepend a prefix, or demote
 * Info to Debug before the parent applies its checks.
 */
using System;
using Rebex;

namespace galnovex {
    internal class npfdn : qncyd, ILogWriter, lmfev {
        private readonly Type defaultType;
        private readonly int defaultThreadId;
        /// <summary>
        /// Set only while a DataHidingScope is open, and read by WriteData on every data message,
        /// including those routed from child writers.
        /// </summary>
        private bool hidingData;

        private ILogWriter innerWriter;
        private bool hidingDisabled;

        private npfdn() {
        }

        public npfdn(Type type, int? threadId, ILogWriter logger = null) {
            this.innerWriter = logger;
            this.defaultType = type;
            this.defaultThreadId = (threadId ?? 0);
        }

        public ILogWriter noawt {
            get => innerWriter;
            set => innerWriter = value;
        }
        public Type wgcaf => defaultType;
        public int hgbat => defaultThreadId;
        public static lmfev ktteq => emptyInstance;
        public bool vwwpp => hidingData;
        public bool eamzn {
            get => hidingDisabled;
            set => hidingDisabled = value;
        }

        /// <summary>
        /// With no inner writer the level is Off, so the checks in WriteText, WriteData and
        /// ChildWriter.Prepare reject every message below Off.
        /// </summary>
        public LogLevel Level => noawt?.Level ?? LogLevel.Off;
        LogLevel ILogWriter.Level { get => Level; set => throw new InvalidOperationException("Unable to change log level."); }

        public void okazy(LogLevel level, string id, string message) {
            WriteText(level, null, null, id, message);
        }
        /// <summary>
        /// The type and threadId given through the interface are dropped; passing null makes
        /// WriteText fall back to defaultType and defaultThreadId.
        /// </summary>
        void ILogWriter.Write(LogLevel level, Type type, int threadId, string id, string message) {
            WriteText(level, null, null, id, message);
        }

        public void pmgzg(LogLevel level, string id, string message, byte[] data, int offset, int length) {
            WriteData(level, null, null, id, message, data, offset, length);
        }
        void ILogWriter.Write(LogLevel level, Type type, int threadId, string id, string message, byte[] data, int offset, int length) {
            WriteData(level, null, null, id, message, data, offset, length);
        }

        private void WriteText(LogLevel level, Type type, int? threadId, string id, string message) {
            ILogWriter logger = noawt;
            // A message is written only when its level is at or above the inner writer's
            // threshold.
            if (logger != null && logger.Level <= level) {
                logger.Write(level, type ?? defaultType, threadId ?? defaultThreadId, id, message);
            }
        }
        private void WriteData(LogLevel level, Type type, int? threadId, string id, string message, byte[] data, int offset, int length) {
            ILogWriter logger = noawt;
            if (logger != null && logger.Level <= level) {
                // Only messages at Verbose or below lose their payload: message "Sent data. " with
                // length 42 is trimmed to "Sent data. (42 hidden bytes)." and goes out through the
                // text-only overload, while Debug and higher still carry the bytes.
                if (hidingData && level <= LogLevel.Verbose) {
                    message = vsbil.qxubk("{0} ({1} hidden bytes).", message.TrimEnd(Array.Empty<Char>()), length);

                    logger.Write(level, type ?? defaultType, threadId ?? defaultThreadId, id, message);
                } else {
                    logger.Write(level, type ?? defaultType, threadId ?? defaultThreadId, id, message, data, offset, length);
                }
            }
        }

        /// <summary>
        /// Returns a scope that keeps hidingData set until it is disposed, so a using block bounds
        /// it. When hide is false or hiding is disabled, a default vclti value is returned instead
        /// and hidingData is left unchanged.
        /// </summary>
        public IDisposable lstfh(bool hide) {
            return (hide && !eamzn) ? new DataHidingScope(this) : (IDisposable)default(vclti);
        }

        public ILogWriter gdddm() {
            return new ChildWriter(this, defaultType, defaultThreadId, null, false);
        }
        public ILogWriter heweg(Type type, int? threadId) {
            return new ChildWriter(this, type ?? defaultType, threadId ?? defaultThreadId, null, false);
        }
        public ILogWriter wjkyt(string prefix) {
            return new ChildWriter(this, defaultType, defaultThreadId, prefix, false);
        }
        /// <summary>
        /// Info messages from this child are demoted to Debug, so they are dropped whenever the
        /// parent level is Info or higher.
        /// </summary>
        public ILogWriter nubcj() {
            return new ChildWriter(this, defaultType, defaultThreadId, null, true);
        }
        public qncyd rgsly(Type type, int? threadId) {
            return new ChildWriter(this, type ?? defaultType, threadId ?? defaultThreadId, null, false);
        }

        private static readonly npfdn emptyInstance = new npfdn();

        private class DataHidingScope : IDisposable {
            private readonly npfdn owner;

            /// <summary>
            /// Nesting is refused and a second scope throws while one is open, because disposing
            /// either scope would clear the flag the other still relies on.
            /// </summary>
            public DataHidingScope(npfdn owner) {
                if (owner.hidingData) {
                    throw new InvalidOperationException("Multiple data hiding is not supported.");
                }

                this.owner = owner;
                this.owner.hidingData = true;
            }
            public void Dispose() {
                owner.hidingData = false;
            }
        }
        private class ChildWriter : qncyd, ILogWriter, lmfev {
            private readonly npfdn parent;
            private readonly Type sourceType;
            private readonly int sourceThreadId;
            private readonly string prefix;
            private readonly bool infoAsDebug;

            public ChildWriter(npfdn parent, Type sourceType, int sourceThreadId, string prefix, bool infoAsDebug) {
                this.parent = parent;
                this.sourceType = sourceType;
                this.sourceThreadId = sourceThreadId;
                this.prefix = prefix;
                this.infoAsDebug = infoAsDebug;
            }

            public LogLevel Level => parent.Level;
            LogLevel ILogWriter.Level {
                get => parent.Level;
                // Forwards to the parent's explicit setter, which always throws
                // InvalidOperationException, so a child's level cannot be changed either.
                set => ((ILogWriter)parent).Level = value;
            }

            public void okazy(LogLevel level, string id, string message) {
                if (Prepare(ref level, ref message)) {
                    parent.WriteText(level, sourceType, sourceThreadId, id, message);
                }
            }
            void ILogWriter.Write(LogLevel level, Type type, int threadId, string id, string message) {
                okazy(level, id, message);
            }

            public void pmgzg(LogLevel level, string id, string message, byte[] data, int offset, int length) {
                if (Prepare(ref level, ref message)) {
                    parent.WriteData(level, sourceType, sourceThreadId, id, message, data, offset, length);
                }
            }
            void ILogWriter.Write(LogLevel level, Type type, int threadId, string id, string message, byte[] data, int offset, int length) {
                pmgzg(level, id, message, data, offset, length);
            }

            /// <summary>
            /// A false return makes callers skip the parent call. Demotion runs before the level
            /// check, so an Info message from an infoAsDebug child is compared as Debug. The prefix
            /// is added only after the check passes.
            /// </summary>
            private bool Prepare(ref LogLevel level, ref string message) {
                if (level == LogLevel.Info && infoAsDebug) {
                    level = LogLevel.Debug;
                }
                if (parent.Level > level) {
                    return false;
                }

                if (prefix != null) {
                    message = prefix + message;
                }

                return true;
            }
        }
    }
}
