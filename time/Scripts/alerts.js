// The server's ShowAlertBox (BasePageExtended) on the client: a SweetAlert2 toast; the type is error/e, warning/w,
// success/s, else info. The pages' scripts (a grid's message after a row action, a day's popup) show their messages with it.
function ShowAlertBox(message, type) {
    var icons = { error: 'error', e: 'error', warning: 'warning', w: 'warning', success: 'success', s: 'success' };
    Swal.fire({ toast: true, position: 'top-end', showConfirmButton: false, showCloseButton: true, timer: 50000, timerProgressBar: true, icon: icons[String(type).toLowerCase()] || 'info', title: message });
}
