/*
 * Runs one command line in a fresh MyCUI and returns whether it succeeded.
 */
namespace cubson {
    public class Cubson {
        public static bool Run(string line) {
            MyCUI cui = new MyCUI();
            return cui.Run(line);
        }
    }
}
