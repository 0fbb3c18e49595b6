using System.Collections.Generic;

namespace SylaRiaFramework {

    /// <summary>
    /// ゲームサーバー
    /// </summary>
    public static class Server {

        /// <summary>
        /// サーバーのルートURL（起動時に設定する）
        /// </summary>
        public static string APP_ROOT = string.Empty;

        /// <summary>
        /// サーバーの応答で埋まるバインド値
        /// </summary>
        public static Dictionary<string, string> binds = new Dictionary<string, string>();

        /// <summary>
        /// key のバインド値（無ければ null）
        /// </summary>
        public static string GetBind(string key) {
            string value;
            return binds.TryGetValue(key, out value) ? value : null;
        }
    }
}
