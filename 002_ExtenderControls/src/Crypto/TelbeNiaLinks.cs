namespace Crypto {
  /// <summary>
  /// The vendor's pages, in the order of AppHost's links.
  /// </summary>
  public enum TelbeNiaLinks {
    Home,
    Purchase,
    Members,
    Faq,
    Feedback,
    BugReport
  }
}
