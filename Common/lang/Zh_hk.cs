/*
 * Holds a fixed table that turns interface text into Traditional Chinese for Hong Kong. Keys are
 * mostly English phrases and sentence fragments, plus some Chinese phrases, and each maps to the
 * wording to show. The whole table is built once, when the class is first used, by a single
 * collection initializer. Nothing else in the class runs, so any lookup logic lives with the
 * callers.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Common.lang
{
  /// <summary>
  /// Has only the one static field. The class is static, so it cannot be instantiated, and the
  /// table lives for the whole process once it is built. Because the field is public and not
  /// readonly, any code can replace the table or edit its entries at run time. Every later reader
  /// then sees the changed text.
  /// </summary>
  public static class Zh_hk
  {
    /// <summary>
    /// Keys compare ordinally and case-sensitively, so "Try again!" and "try again!" are different
    /// keys. A lookup must match spacing, punctuation and the "…" character exactly. Reading a
    /// missing key through the indexer throws KeyNotFoundException, while TryGetValue returns
    /// false. Each entry goes through Add, so a repeated key throws during type initialization.
    /// After that failure the class cannot be used, so any new key must be checked for uniqueness
    /// against the whole list. Several fragment keys, such as "saved at", "set." and "input.", map
    /// to an empty string, so looking them up gives no visible text. Some values carry their own
    /// layout: one ends with "\r\n\r\n" and another is a single space.
    /// </summary>
    public static Dictionary<string, string> Default = new Dictionary<string, string>() {
      { "Simple Protected UI", "簡易版 圖片加密/解密" },
      { "Version 0.2", "版本 0.2" },
      { "Desired Password:", "你的密碼:" },
      { "Start with encoding a new image", "打開一張圖片 進行加密" },
      { "or", "或" },
      { "Re-enter original password", "你也可以用已加密的圖片 與原密碼再次輸入以作解密" },
      { "What are you doing now?", "... 最後, 選擇你要的功能" },
      { "Damn!", "呼呼\r\n\r\n" },
      { "Your", "你" },
      { "password is very dangerous and weaker than", "所選的密碼非常不安全," },
      { "COME ON!", "請選擇一個強的密碼." },
      { "Password Error!", "密碼太短了. 至少要8個字啊" },
      { "This image seems", "這圖片似乎" },
      { "not a valid", "不是有效的" },
      { "protected image", "已加密圖片" },
      { "Encoding Completed!", "加密完成!" },
      { "New image is", "新的加密圖片已儲存在" },
      { "saved at", "" },
      { "Sorry, both unprocessed and", "不好意思, 這是一張未加密圖片 或是 已經用另一" },
      { "processed with", "個密碼加密過了" },
      { "different protection", "" },
      { "set.", "" },
      { "Please check your", "請檢查你輸入的密碼有沒有誤" },
      { "input.", "" },
      { "Failed!", "失敗!" },
      { "Decoding Completed", "解密完成" },
      { "Sorry!", "不好意思!" },
      { "Resource Limit!", "加密後的圖片過於大" },
      { "File has been exist!", "檔案已經存在了!" },
      { "RuntimeError!", "運行錯誤!" },
      { "UnknownError!", "未知的錯誤" },
      { "Enter the destination path for your encode image.", "輸入加密文件要存放的位置" },
      { "Encoding…", "加密中…" },
      { "Encode just not the file you want to encode?", "是不是選錯檔案要加密啊?" },
      { "Try again!", "再次詳細檢查!" },
      { "Decoding…", "解密中…" },
      { "Whatever, you will get the protected image", "真的不知道 你會得到一個加密圖片" },
      { "instead of original one.", " " },
      { "Done all?", "完成所有工作?" },
      { "Yes.", "是的" },
      { "That's all.", "全部做完啦" },
      { "Selecting background color to encode...", "挑個背景色要原圖去填補..." },
      { "需要密碼才可以解密所有已加密圖片, 密碼應只有你知道", "簡易版 圖片加密程式 第二版 如果是舊圖片無法解密 三次解密錯誤會自動刪除" },
      { "需要密碼才可以加密或解密圖片, 密碼應只有你知道", "簡易版 圖片加密程式 版本0.2 舊版不能解密 三次解密錯誤自動刪除檔案" },
      { "密碼強弱:", "密碼強度:" },
      { "打開一張圖片進行加密", "打開加密圖片進行解密" },
      { "any key to continue...", "按任意鍵繼續..." },
      { "Option:", "選項:" },
      { "You need a password difference in", "你需要一個不同密碼以重新加密這張圖片" },
      { "first password to re-encode encrpted image", "" },
      { "Decoding and Encoding", "解密和加密" },
      { "Note that", "提醒你" },
      { "Failed to process. Only images can", "加密失敗 只有加密過的圖片才可解密" },
      { "be decrypted, Are you sure if you", "你確定是已加密過的圖片嗎?" },
      { "already processed", "" },
      { "Decoding and Encoding Completed!", "解密和加密完成!" },
      { "原始圖檔", "原圖片" },
      { "已編碼檔", "已編碼的" },
      { "自動背景如同原始圖檔", "背景會跟原圖一模一樣" },
      { "按 ESC 關閉", "按任意鍵關閉" },
      { "無法編碼", "解密或加密 錯誤" },
      { "加密失敗ü", "加密失敗" },
      { "UI Tagline", "圖片加密 å®~" },
      { "Encoded successfully. Do you need a filesize larger compressed output?", "已加密. 你要使用有壓縮的存檔方式以減輕檔案大小? " },
      { "x5 (Heavy)", "x5 (很大)" }, { "x2 (Large)", "x2 (大)" }, { "1 (Standard)", "1 標準存檔方式 (維持圖片大細)" }, { "x.5 (Original Size)", "x.5 (圖片較小 沒有壓縮)" }, { "x.25 (无损压缩)", "x.25 (圖片較小 有壓縮)" },
      {"Code check failed", "密碼檢查錯誤"}, {"Want to remove the tagline","想除去編碼簽名"},
      {"Failed to modify image","非有效編碼圖檔"},{"Table","散佈方式"},
      {"Hyperlinked","所有像素散佈不會超過24格距離，將產生有形的點陣圖"},
      {"On the upper row, left column.", "已加入左上角記號，可用本程式再次解密便可去除左上角標記"}, {"With 8 columns spark out", "已施加不可傳播攻擊 此攻擊將使圖片不易復原"},
      {"原始圖檔顥", "原始圖檔"}, {"犑编碼找", "已編碼的"}, {"捆景陰廬豕妟", "背景會跟原圖一模一樣"}, {"遖 ESC 閉", "按任意鍵繼續"}, {"無法逆彰碼", "無法解密圖片.(加密方式錯誤)"}, {"莫夯喝", "..已編碼."}, {"Max Pixel Span", "散佈方式 (密碼和編碼方式 形成移除編碼關係)"},
      {"x.15 (Minimal)","x.15 (標準)"},{"x.4 (Moderate)","x.4 (中等大小)"},{"完全黑, 會比原圖小", "完全黑色，不散佈標準起點"},{"Fully Black, A bit Smaller in Original Mod","完全黑色標準起點，不散佈，形成原洞"}, {"與密碼無關", "與密碼無關"},{"Use solid position array which is special matrix independent to password","使用固定編碼起點陣列 去除與密碼有關的編碼方式"},
      {"數圖片大細","數圖片大細"}, {"追見值","追見值"},{"Y轴","Y軸"},{"费码之","密碼之"},{"H:","H:"},{"I:","I:"},{"Stop Encrypt/Decrypt", "停止編碼/逆編碼"},
      {"x1.25 (Standard)","x1.25 (標準壓縮)"},{"x1 (Standard)","x1 (標準)"},{"x2 (Larger)","x2 (大)"},{"x3 (Larger+)","x3 (大)"},{"x.25 (Large)","x.25 (大)"},{"x.5 (Large)","x.5 (大)"},{"x.7 (Large)","x.7 (大)"},{"x0.25 (无损压缩)","x0.25 (大)"},{"x75% (Compressed)","x75% (有壓縮)"},{"关掉PNG大页 (Standard)","標準輸出"},{"Line","點陣形式"},
      {"Deformed","變形"},{"Colorful Box","彩色箱"},{"將加密後像素，分散排列至周圍，以制造彩色層","分散排列加密後的像素於周圍"},{"Random","隨機傳播"},{"Wave","波紋"},{"三角函数擾互式波紋","三角函數三角波紋"},{"解密已加密的图片","解密已加密的圖片"},{"Old","舊方式"},{"Use 0.01.3 Pixel Position Calculation Algo","使用舊的像素位置計算算法"},{"Metrix","矩陣"},{"Screen","隨機矩陣"},{"Screen+","隨機矩陣加強版"},{"Mandelbrot set","曼徔層傳播"},
      {"x.25 (Immediately)","x.25 (大)"},{"x.5 (Immediately)","x.5 (大)"},{"Reverse","翻黑"},{"Motion sense soothing, a bit less clear.","動態感舒緩，不會有方型斑點，見圖像內容有點不實，但不太明顯罷"},
      {"Heptagon Matrix","七角取"},{"View decrypted image first, then view‘s original image in 20 sec latency","先以加密圖片閃過，再以原始圖片閃過"},{"0.x Screen","隨機矩陣變種"},{"Up and down, splitted mode.","圖片上下分坼，為一支流浪狗"},
      {"Immediately","清晰歷史版"},{"確實立即解密已加密圖片，十三種座標計算方法，更有加上反轉版、Heptagon Matrix獨有的 View decrypted image first, then view‘s original image in 20 sec latency", "確實立即顯示解密圖片，十三種座標計算方法，更有加上反轉版、Heptagon Matrix獨有的 View decrypted image first, then view original image in 20 sec latency 功能 特色：確切立刻顯示正確內容，不會在20秒前顯示完全雜訊圖片狀態， 但瞬間瞄到所使用的編碼方式名稱莫驚訝"
       },{"Remove tagline in the encrypted image","去除加密簽名"},{"Opacity of H.sp and I.sp","指引開始散佈位置 與 反散佈的座標做不同關聯 亦可用來去除加密簽名"},
      {"Place dot if matrix is 0","指引開始散佈位置與反座標做不同關聯 可用來去除加密簽名"}};
  }
}
