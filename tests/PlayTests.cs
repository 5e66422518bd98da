using System.IO;
using Xunit;

namespace Game.Tests
{
    [Collection("game")]
    public class PlayTests
    {
        // Quits, moves the save's exit time back, and starts again on the save as after that long away.
        static string Away(Play p, long seconds)
        {
            p.Do("quit");
            string f = Path.Combine(p.Save, "save.xml");
            Player d = ProtobufProxy.Load<Player>(f);
            d.curTime = (sLong)((decimal)d.curTime - seconds);
            ProtobufProxy.Save(f, d);
            UnityEngine.Host.Reset();
            Start.Runner.Begin(p.Save);
            return p.Do("wait 5");
        }

        [Fact]
        public void Explore()
        {
            if (!File.Exists("/tmp/core2/cmds.txt")) return;
            var sb = new System.Text.StringBuilder();
            using (Play p = Play.Playing())
            {
                foreach (string l in File.ReadAllLines("/tmp/core2/cmds.txt"))
                {
                    if (l.StartsWith("!edit ")) { var a = l.Split(' '); p.Edit(d => typeof(Player).GetField(a[1]).SetValue(d, System.Convert.ChangeType(a[2], typeof(Player).GetField(a[1]).FieldType == typeof(sLong) ? typeof(decimal) : typeof(Player).GetField(a[1]).FieldType) is decimal m && typeof(Player).GetField(a[1]).FieldType == typeof(sLong) ? (object)(sLong)m : System.Convert.ChangeType(a[2], typeof(Player).GetField(a[1]).FieldType))); sb.Append("> " + l + "\n"); continue; }
                    if (l.StartsWith("!cd ")) { PlayerDatabase.GetInstance().data.preventThief.thiefTimeCountDown = int.Parse(l.Substring(4)); continue; }
                    if (l.StartsWith("!until "))
                    {
                        var a = l.Substring(7).Split('|');
                        int n = 0;
                        while (n++ < int.Parse(a[2]) && !p.Do("show " + a[0]).Contains(a[1])) p.Do("wait 1");
                        sb.Append("> " + l + " after " + n + "\n"); continue;
                    }
                    if (l.StartsWith("!away ")) { sb.Append("> " + l + "\n" + Away(p, long.Parse(l.Substring(6)))); continue; }
                    if (l.StartsWith("!slot ")) { var a = l.Split(' '); var sl = PlayerDatabase.GetInstance().data.upgradeItem[int.Parse(a[1])]; sl.itemLevel = int.Parse(a[2]); sl.curCapacity = int.Parse(a[3]); continue; }
                    if (l.StartsWith("!state")) { var d = PlayerDatabase.GetInstance().data; sb.Append("STATE gold " + d.gold + " cash " + d.cash + " cd " + d.preventThief.thiefTimeCountDown + " exist " + d.existThief + " q " + CrowdManager.GetInstance().Queue_List.Count + " six " + d.sixclickpersec_ach + " taps " + d.tapsNum + " packs " + d.packsNum + " level " + d.level + " Q[" + string.Join(",", CrowdManager.GetInstance().Queue_List.ConvertAll(g => g.name + "@" + (int)g.transform.localPosition.x + (g.activeInHierarchy ? "" : "(off)"))) + "]\n"); continue; }
                    sb.Append("> " + l + "\n" + p.Do(l));
                }
            }
            File.WriteAllText("/tmp/core2/out.txt", sb.ToString());
        }
    }
}
