"""Starts the site as the README does (start.sh) on a copy of src/ with a fresh database and its
own port, stops it when the tests end, and drives it over HTTP as a browser would."""
import atexit, html, os, re, shutil, signal, sqlite3, subprocess, tempfile, time
import requests

ROOT = os.path.dirname(os.path.dirname(os.path.abspath(__file__)))
URL = 'http://127.0.0.1:18080/'
TMP = tempfile.mkdtemp()
SITE = os.path.join(TMP, 'site')
shutil.copytree(os.path.join(ROOT, 'src'), SITE, ignore=shutil.ignore_patterns('bin', '*.db', 'UploadFiles'))
server = subprocess.Popen([os.path.join(ROOT, 'start.sh'), SITE, '18080'], start_new_session=True)


@atexit.register
def stop():
    os.killpg(server.pid, signal.SIGTERM)
    server.wait()
    shutil.rmtree(TMP)


while True:
    assert server.poll() is None, 'the site did not start'
    try:
        if requests.get(URL + 'Login.aspx').ok:
            break
    except requests.ConnectionError:
        pass
    time.sleep(0.5)


def db(sql, *args):
    """Rows of the site's database, for what a page doesn't show."""
    with sqlite3.connect(os.path.join(SITE, 'App_Data', 'Plan.db')) as conn:
        return conn.execute(sql, args).fetchall()


class Browser:
    def __init__(self):
        self.http = requests.Session()
        self.page = None

    def open(self, path):
        self.page = self.http.get(URL + path)
        self.page.raise_for_status()
        return self.page.text

    def sign_in(self, name='admin'):
        self.open('Default.aspx')
        self.page = self.http.post(self.page.url, data={'UserName': name})
        return self.page.text

    def postback(self, target='', files=None, **fields):
        """Posts the page's form back, as a click on the LinkButton target or on a button in fields."""
        data = dict(re.findall(r'<input type="hidden" name="(\w+)" id="\w+" value="([^"]*)"', self.page.text))
        data.update(__EVENTTARGET=target, **fields)
        self.page = self.http.post(self.page.url, data=data, files=files)
        self.page.raise_for_status()
        return self.page.text

    def link(self, text):
        """The postback target of the page's LinkButton with this text."""
        return re.search(r"__doPostBack\('([^']+)',''\)\"[^>]*>%s</a>" % text, html.unescape(self.page.text)).group(1)

    def alert(self):
        """The page's script alert, after going on to its location.href as a browser does."""
        m = re.search(r"alert\('([^']*)'\);\s*location.href='([^']*)'", self.page.text)
        self.open(m.group(2))
        return m.group(1)

    def new_plan(self, title, start, end, type):
        """Saves a plan on New.aspx; returns its ID."""
        self.open('New.aspx')
        self.postback(TextTitle=title, TextStartDate=start, TextEndDate=end, types=type, Button1='保存')
        assert self.alert() == '添加成功！'
        return int(self.page.url.split('ID=')[1])
