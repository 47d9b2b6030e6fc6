// The time left on a product, written into the element id: showtime('time2', seconds left, 1). With flag 1, as every
// caller gives it, the time counts down each second. Text as \u escapes: the pages load this file as gb2312.
function showtime(id, seconds, flag) {
    var el = document.getElementById(id);
    if (seconds <= 0) {
        el.innerHTML = '\u5df2\u7ed3\u675f';
        return;
    }
    el.innerHTML = Math.floor(seconds / 86400) + '\u5929' + Math.floor(seconds % 86400 / 3600) + '\u5c0f\u65f6'
        + Math.floor(seconds % 3600 / 60) + '\u5206' + seconds % 60 + '\u79d2';
    if (flag) {
        setTimeout(function () { showtime(id, seconds - 1, flag); }, 1000);
    }
}
