// The register pages' scripts: a date picker for a text box, and an editable drop-down list.
function calendarPicker(textBoxId) {
    var box = document.getElementById(textBoxId);
    var d = new Date();
    var today = ('0' + d.getDate()).slice(-2) + '-' + ('0' + (d.getMonth() + 1)).slice(-2) + '-' + d.getFullYear();
    var value = prompt('Date (dd-mm-yyyy)', box.value || today);
    if (value != null) box.value = value;
}
function EditableDropDownList(dropDownId, textBoxId) {
    var list = document.getElementById(dropDownId);
    document.getElementById(textBoxId).value = list.value;
}
