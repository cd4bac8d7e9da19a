"""The base pages over HTTP, against the program as `./run.sh test` starts it (database cashbook_test)."""
import http.cookiejar, subprocess, unittest, urllib.error, urllib.parse, urllib.request

BASE = "http://127.0.0.1:8080/ebook/"
REFUSED = "您没有该功能模块的管理权限"


def sql(query):
    return subprocess.run(["mariadb", "-N", "cashbook_test", "-e", query],
                          capture_output=True, text=True, check=True).stdout.strip()


class NoRedirect(urllib.request.HTTPRedirectHandler):
    def redirect_request(self, *args):
        return None


class Browser:
    """A session of its own; get() answers (status, body), or (302, Location) for a redirect."""
    def __init__(self, name=None, pwd=None):
        self.opener = urllib.request.build_opener(
            urllib.request.HTTPCookieProcessor(http.cookiejar.CookieJar()), NoRedirect)
        if name is not None:
            self.login = self.get("login.aspx", {"userName": name, "userPwd": pwd})

    def get(self, path, form=None):
        data = urllib.parse.urlencode(form).encode() if form is not None else None
        try:
            with self.opener.open(BASE + path, data) as r:
                return r.status, r.read().decode().strip()
        except urllib.error.HTTPError as e:
            return e.code, e.headers.get("Location")


class Pages(unittest.TestCase):
    def setUp(self):
        sql("delete from znUserLevel; delete from znLog; delete from znUser where ID > 1;"
            "update znUser set UserName = 'admin', UserPwd = 'admin', Purview = 0 where ID = 1")

    def test_gate(self):
        self.assertEqual(Browser().get("index.aspx"), (302, "/ebook/login.aspx"))
        sql("update znUser set UserName = 'a&b' where ID = 1")
        b = Browser("a&b", "admin")
        self.assertEqual(b.login, (302, "/ebook/index.aspx"))
        status, page = b.get("index.aspx")
        self.assertIn("<strong>a&amp;b</strong>", page)
        self.assertIn('target="conframe"', page)
        self.assertIn('<iframe name="conframe"', page)
        for admins in ("insert into znUser (UserName, UserPwd, Purview) values ('root2', 'x', 0)",
                       "update znUser set Purview = 1"):
            sql(admins)
            for page in ("index.aspx", "probe.aspx"):
                self.assertEqual(b.get(page), (302, "/ebook/install.aspx"))

    def test_login_check(self):
        for name, pwd in (("", "admin"), ("admin", ""), ("admin", "wrong"), ("admin", "ADMIN")):
            b = Browser(name, pwd)
            self.assertEqual(b.login[0], 200)
            self.assertIn("用户名", b.login[1])
            self.assertEqual(b.get("index.aspx"), (302, "/ebook/login.aspx"))
        b = Browser("admin", "admin")
        self.assertEqual(b.get("index.aspx")[0], 200)
        b.get("login.aspx?action=exit")
        self.assertEqual(b.get("index.aspx"), (302, "/ebook/login.aspx"))
        b = Browser("admin", "admin")
        sql("update znUser set UserPwd = 'changed' where ID = 1")
        self.assertEqual(b.get("index.aspx"), (302, "/ebook/login.aspx"))

    def test_permission(self):
        sql("insert into znUser (ID, UserName, UserPwd, Purview) values (2, 'clerk', 'pw', 1);"
            "insert into znUserLevel (UserID, LabelName, ActionList) values"
            "(2, 'bill', 'add,edit,del'), (2, 'o''k', 'up 50%'), (1, 'x', 'y')")
        b = Browser("clerk", "pw")
        for label, action, allowed in (("bill", "edit", True), ("bill", "list", False), ("count", "edit", False),
                                       ("o'k", "50%", True), ("o'k", "5%", False), ("bill", "%", False), ("x", "y", False)):
            with self.subTest(label=label, action=action):
                status, body = b.get("probe.aspx?" + urllib.parse.urlencode({"label": label, "action": action}))
                self.assertEqual(body == "ok", allowed, body)
                self.assertEqual(REFUSED in body, not allowed)
        sql("delete from znUserLevel")  # isCache 0: read again, not kept
        self.assertIn(REFUSED, b.get("probe.aspx?label=bill&action=edit")[1])
        self.assertEqual(Browser("admin", "admin").get("probe.aspx?label=none&action=none"), (200, "ok"))

    def test_log(self):
        Browser("admin", "admin").get("probe.aspx?log=" + urllib.parse.quote("删除 账单"))
        self.assertEqual(sql("select BookID, UserName, Log from znLog"), "1\tadmin\t删除 账单")

    def test_serial(self):
        b = Browser("admin", "admin")
        for check in (1, 2, 3):
            self.assertEqual(b.get("probe.aspx?sn=%d" % check), (200, "False"))


if __name__ == "__main__":
    unittest.main()
