/*
 * Wraps an exception from a web request and classifies it. HTTP checks apply only when it is a
 * WWWErrorException; any other exception reads as not OK, not offline and without a status.
 */
using System;
using System.Net;
using UniRx;

public class WWWError {
    public Exception ex;
    public string message;

    public WWWError(Exception ex) {
        this.ex = ex;
        // message holds the exception's stack trace rather than its Message text.
        message = ex.StackTrace;
    }

    public bool WWW_IsWWWError() {
        return ex is WWWErrorException;
    }

    public bool WWW_IsTimeout() {
        if (ex is TimeoutException) {
            return true;
        }

        if (WWW_IsWWWError()) {
            // Besides a TimeoutException, HTTP 408 and 504 responses also count as timeouts.
            return ((int) WWW_GetHttpStatusCode() == 408 || (int) WWW_GetHttpStatusCode() == 504);
        }

        return false;
    }

    public bool WWW_IsOK() {
        if (WWW_IsWWWError()) {
            return (int) WWW_GetHttpStatusCode() == 200;
        }

        return false;
    }

    public bool WWW_IsOffline() {
        if (WWW_IsWWWError()) {
            // A WWW error without a response is treated as offline.
            return !((WWWErrorException) ex).HasResponse;
        }

        return false;
    }

    public bool WWW_IsNotFound() {
        if (WWW_IsWWWError()) {
            return (int) WWW_GetHttpStatusCode() == 404;
        }

        return false;
    }

    public bool WWW_IsInternalServerError() {
        if (WWW_IsWWWError()) {
            return (int) WWW_GetHttpStatusCode() == 500;
        }

        return false;
    }

    public int WWW_GetStatusCode() {
        if (WWW_IsWWWError()) {
            return (int) ((WWWErrorException) ex).StatusCode;
        }

        // -1 marks an exception that is not a WWW error.
        return -1;
    }

    public HttpStatusCode WWW_GetHttpStatusCode() {
        if (WWW_IsWWWError()) {
            return ((WWWErrorException) ex).StatusCode;
        }

        // Returns HttpStatusCode.Unused for non-WWW errors, so the checks against 200, 404 and 500
        // are all false.
        return HttpStatusCode.Unused;
    }
}
