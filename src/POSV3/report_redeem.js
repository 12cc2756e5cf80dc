function byID(id) {
    return document.getElementById(id);
}

// Fills the day (when dayId is not empty), month and year pickers and picks today.
// The option order is the one that IntsetDate restores: day index = day (0 is empty),
// month index = month - 1, year index 8 = this year.
function populatedropdown(dayId, monthId, yearId, lang) {
    var monthNames = lang == '2'
        ? ['มกราคม', 'กุมภาพันธ์', 'มีนาคม', 'เมษายน', 'พฤษภาคม', 'มิถุนายน', 'กรกฎาคม', 'สิงหาคม', 'กันยายน', 'ตุลาคม', 'พฤศจิกายน', 'ธันวาคม']
        : ['January', 'February', 'March', 'April', 'May', 'June', 'July', 'August', 'September', 'October', 'November', 'December'];
    var today = new Date();
    var i;
    if (dayId != '') {
        var day = byID(dayId);
        day.options.length = 0;
        day.options[0] = new Option('', '');
        for (i = 1; i <= 31; i++) {
            day.options[i] = new Option(i, i);
        }
        day.selectedIndex = today.getDate();
    }
    var month = byID(monthId);
    month.options.length = 0;
    for (i = 0; i < 12; i++) {
        month.options[i] = new Option(monthNames[i], i + 1);
    }
    month.selectedIndex = today.getMonth();
    var year = byID(yearId);
    year.options.length = 0;
    for (i = 0; i <= 8; i++) {
        year.options[i] = new Option(today.getFullYear() - 8 + i, today.getFullYear() - 8 + i);
    }
    year.selectedIndex = 8;
}
