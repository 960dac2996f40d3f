// Messages between a local page and the Studio Pro web view: each message is a name and a JSON
// object, as IWebView.PostMessage(message, data) and MessageReceivedEventArgs(Message, Data) carry
// them. The page side is the web view's JavaScript bridge (window.chrome.webview).
var studioPro = (function () {
  var bridge = window.chrome && window.chrome.webview;
  var handlers = {};
  var query = new URLSearchParams(window.location.search);

  function send(message, data) {
    if (bridge) bridge.postMessage({ message: message, data: data || {} });
  }

  if (bridge) {
    bridge.addEventListener("message", function (event) {
      var envelope = typeof event.data === "string" ? JSON.parse(event.data) : event.data;
      var handler = envelope && handlers[envelope.message];
      if (handler) handler(envelope.data || {});
    });
  }

  // The pages get the theme as darkTheme=True/False in the query (NavigateToLocalPage).
  function setDarkTheme(dark) {
    document.documentElement.className = dark ? "dark" : "";
  }
  setDarkTheme(query.get("darkTheme") === "True");

  return {
    send: send,
    setDarkTheme: setDarkTheme,
    on: function (message, handler) {
      handlers[message] = handler;
      // The host holds back its messages until the page reports a listener.
      send("MessageListenerRegistered");
    }
  };
})();
