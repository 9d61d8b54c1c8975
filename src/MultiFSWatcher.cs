/*
 * Keeps a list of file system watchers, one per Add call, each watching one directory, not its
 * subdirectories, and passing Changed events to the caller's handler. Dispose disposes and removes
 * them all, while the finalizer only marks the object disposed.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Phalanx
{
    public class MultiFSWatcher : IDisposable {
      List<FileSystemWatcher> FSWList = new List<FileSystemWatcher>();
      private bool privDisposed = false;

      public void Dispose(bool disposing) {
        if(!privDisposed) {
          if(disposing) {
            Clear();
          }
          privDisposed = true;
        }
      }

      public void Dispose() {
        Dispose(true);
      }

      ~MultiFSWatcher() {
        Dispose(false);
      }

      public bool Add(string sPath,string sFilter,NotifyFilters nfFilter,FileSystemEventHandler fseHandler) {
        FileSystemWatcher FSW = new FileSystemWatcher();
        FSW.Path = sPath;
        FSW.Filter = sFilter;
        FSW.NotifyFilter = nfFilter;
        FSW.IncludeSubdirectories = false;
        FSW.Changed += fseHandler;
        // Events start once this is enabled, so the handler is attached first.
        FSW.EnableRaisingEvents = true;
        FSWList.Add(FSW);
        return true;
      }

      public void Clear() {
        for(int i=0; i<FSWList.Count; i++)
          FSWList[i].Dispose();
        FSWList.Clear();
      }
    }
}
