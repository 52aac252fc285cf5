using System;
using System.IO;
using Rebex.IO.FileSystem;

namespace galnovex {

  internal static class lglin {

    /// <summary>
    /// Creates and returns a wrapper on top of an existing stream, with a capability to track of written bytes.
    /// </summary>
    /// <param name="originalStream">Stream to wrap.</param>
    /// <param name="vfsNode">Node the stream originates to.</param>
    /// <param name="nodeContent">The specifier of node content kind.</param>
    /// <returns>The wrapped stream.</returns>
    public static Stream vexom(this Stream originalStream, zpfbe vfsNode, NodeContent nodeContent) {
      if (originalStream == null) {
        throw new ArgumentNullException("originalStream");
      }

      if (vfsNode == null) {
        throw new ArgumentNullException("vfsNode");
      }

      // A stream that is already a tracking wrapper is returned as it is, so wrapping twice never
      // nests wrappers and never counts the same bytes twice.
      return originalStream as tljbt ?? new tljbt(originalStream, nodeContent, vfsNode);
    }
  }
}
