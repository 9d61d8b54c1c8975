/*
 * Holds one server's settings: whether active, its name, timeout and score.
 */
using System.Windows.Forms;
namespace Phalanx {
  public class CBLServer {
    public bool Active = false;
    public string Server = "";
    public int Timeout = 250;
    public long Score = HlpMain.Score_Spam;
  }
}
