/*
 * Entry point: passes the raw command-line arguments to a new MyCUI and ignores its result.
 */
using ZendeNo.ExtoolsD;
using ZendeNo.ExtoolsD.Object;
using cubson.Command;
using cubson;

namespace cubson {
    class Program {
        static void Main(string[] args) {
            MyCUI cui = new MyCUI();
            cui.Run(args);
        }
    }
}
